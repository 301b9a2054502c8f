/*
 * Keeps a fixed grid of cell occupants for grid-based movement, where a null cell means free.
 * Awake registers the shared instance and sizes the grid from tamX and tamY. Callers then mark,
 * query and clear single cells or width-by-height blocks, passing uints or Vector2s truncated to
 * integers. Players and homes share this grid, so whatever Put stores is what Get later hands to a
 * mover.
 */
using UnityEngine;

public class CollisionEngine : MonoBehaviour
{

	public uint tamX;
	public uint tamY;

	public static CollisionEngine Instance
	{
		get {
			return _instance;
		}
	}
		

	protected void Awake()
	{
		_instance = this;
		Reset(tamX, tamY);
	}

	/// <summary>
	/// Replaces the whole grid and drops every occupant; an index outside 0..tamX-1 or 0..tamY-1
	/// then throws IndexOutOfRangeException.
	/// </summary>
	public void Reset(uint tamX, uint tamY)
	{
		_tiles = new MonoBehaviour[tamX, tamY];
	}

	public void Reset(Vector2 v)
	{
		Reset((uint)v.x, (uint)v.y);
	}

	public bool IsFree(uint x, uint y)
	{		
		return _tiles[x, y] == null;
	}

	public bool IsFree(Vector2 v)
	{
		return IsFree((uint)v.x, (uint)v.y);
	}

	/// <summary>
	/// Covers columns x to x+width-1 and rows y to y+height-1; bottomDown (3,4) at 2 by 2 checks
	/// (3,4), (3,5), (4,4) and (4,5), stopping at the first occupied cell.
	/// </summary>
	public bool IsRectFree(Vector2 bottomDown, uint width, uint height)
	{
		uint endX = (uint)bottomDown.x + width;
		uint endY = (uint)bottomDown.y + height;

		for (uint x = (uint)bottomDown.x; x < endX; x++) {
			for (uint y = (uint)bottomDown.y; y < endY; y++) {
				if (!IsFree(x, y)) {
					return false;
				}
			}
		}

		return true;
	}

	public void Remove(uint x, uint y)
	{		
		_tiles[x, y] = null;
	}		

	public void Remove(Vector2 v)
	{
		Remove((uint)v.x, (uint)v.y);
	}

	public bool RemoveRect(Vector2 bottomDown, uint width, uint height)
	{
		uint endX = (uint)bottomDown.x + width;
		uint endY = (uint)bottomDown.y + height;

		for (uint x = (uint)bottomDown.x; x < endX; x++) {
			for (uint y = (uint)bottomDown.y; y < endY; y++) {
				Remove(x, y);
			}
		}

		return true;
	}

	public MonoBehaviour Get(uint x, uint y)
	{		
		return _tiles[x, y];
	}

	public MonoBehaviour Get(Vector2 v)
	{
		return Get((uint)v.x, (uint)v.y);
	}

	public void Put(MonoBehaviour entity, uint x, uint y)
	{		
		_tiles[x, y] = entity;
	}

	public void Put(MonoBehaviour entity, Vector2 v)
	{
		Put(entity, (uint)v.x, (uint)v.y);
	}

	/// <summary>
	/// Overwrites any occupant already in the block, and the result is always true.
	/// </summary>
	public bool PutRect(MonoBehaviour entity, Vector2 bottomDown, uint width, uint height)
	{
		uint endX = (uint)bottomDown.x + width;
		uint endY = (uint)bottomDown.y + height;

		for (uint x = (uint)bottomDown.x; x < endX; x++) {
			for (uint y = (uint)bottomDown.y; y < endY; y++) {
				Put(entity, x, y);
			}
		}

		return true;
	}



	static private CollisionEngine _instance; //Es MonoBehaviour - > NO HAY COPY CONSTRUCTOR!!
	protected MonoBehaviour[,] _tiles;
}
