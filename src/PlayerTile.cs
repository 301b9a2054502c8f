/*
 * Keeps the CollisionEngine grid in step with a tile's local position. The tile registers itself
 * on Start, and every move removes the old cell, puts the tile in the new cell, then moves the
 * transform.
 */
using UnityEngine;

public class PlayerTile : MonoBehaviour
{
    public Player player;

    private void Start()
    {
        CollisionEngine.Instance.Put(this, CurrentPosition());
    }

    public Vector2 CurrentPosition()
    {
        Vector3 localPosition = transform.localPosition;
        return new Vector2(localPosition.x, localPosition.y);
    }

    public void MoveTo(Vector2 v)
    {
        CollisionEngine.Instance.Remove(CurrentPosition());
        CollisionEngine.Instance.Put(this, v);
        transform.localPosition = new Vector3(v.x, v.y, 0);
    }

    public void MoveTowards(Direction d)
    {
        var position = CurrentPosition();
        position += d.ToVector2();
        MoveTo(position);
    }
}
