/*
 * Moves one snake-like player across the CollisionEngine grid: a head tile plus a queue of body
 * tiles, stepped once per countdown of fixed updates. Input sets the wanted direction; FixedUpdate
 * checks the next cell, lets any ISmartObject there react, then moves the head and shifts the
 * farthest body tile into the cell it left. Homes call Grow, Shrink, IncreaseSpeed and
 * DecreaseSpeed by name to change the target length and the step delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Player : MonoBehaviour {
	public int startX;
	public int startY;
	public PlayerTile headPrefab;
	public PlayerTile bodyPrefab;
	public Direction initialDirection;
	public int initialLength;

    public HomeLogic home;

    Direction _currentDirection, _movedDirection;
    int _length;
    public uint initialTime;
    /// <summary>
    /// _time is the step delay in fixed updates; _pendingTicks counts down to the next step.
    /// </summary>
    uint _time, _pendingTicks;
    PlayerTile _head;
    /// <summary>
    /// The front of the queue is the tile farthest from the head.
    /// </summary>
    Queue<PlayerTile> _tail;

    InputController inputController;

    int playerID;

    public GameObject addLengthEffect, subLengthEffect, hitEffect;
	public string xAxis, yAxis, actionButton;

	bool _playing;

	public void Spawn() {
		Restart (startX, startY, initialDirection, initialLength);
	}

	public void Add() {
		Debug.Log ("Player::Add()");
		gameObject.SetActive (true);
        home.gameObject.SetActive(true);
		Spawn();

		GameManager.instance.AddPlayer(gameObject.tag);

		this._time = initialTime;
		Debug.LogWarning("Player " + playerID + " activo a velocidad " + _time);
	}

	public int PlayerID{
		get {
			return playerID;
		}
	}

	/// <summary>
	/// Ignores the same direction, or the opposite of the last move, so the head can't turn back onto its own body.
	/// </summary>
	private void Movement(Direction newDir) {
		// Compares with the last direction actually moved: moving East, pressing North then West
		// before the next step accepts North but drops West.
		if(newDir == _currentDirection || newDir == _movedDirection.reverseDirection()){
			return;
		}

		_currentDirection = newDir;
		return;		
	}

	/// <summary>
	/// While playing, the button asks for a mode switch; otherwise the player joins, and the first
	/// joiner also starts the match.
	/// </summary>
	private void Action(){
		if (_playing) {
			GameManager.instance.FlipGameType(this.tag);
			return;
		}
		
		if (GameManager.instance.GetCurrentNumPlayers() == 0) {
			GameManager.instance.PlayGame();
		}          

		_playing = true;
		Add();
	}

	/// <summary>
	/// Destroys any previous head and body, then spawns a new head at local (x, y) and resets the
	/// countdown, both directions and the length.
	/// </summary>
	public void Restart(int x, int y, Direction dir, int length) {
		if (_head)
			Destroy(_head.gameObject);
		if (_tail != null) {
			foreach (PlayerTile pt in _tail) {
				if (pt != null)
					Destroy(pt.gameObject);
				else
					Debug.LogWarning ("El playerTile es null " + pt);
			}
		}

		_head = Instantiate(headPrefab, Vector3.zero, headPrefab.transform.rotation, this.transform);
		_head.player = this;
		_head.transform.localPosition = new Vector3(x, y, 0);
		_tail = new Queue<PlayerTile>();
		_pendingTicks = _time;
		_currentDirection = _movedDirection = dir;
		_length = initialLength;		
	}

	void Update()
	{
		if (_playing) {
			Direction dir = Direction.None;
			float horz = Input.GetAxis(xAxis);
			float vert = Input.GetAxis(yAxis);

			// Later checks override earlier ones: West over South over East over North.
			if (vert > 0.1f)
				dir = Direction.North;		
			if (horz > 0.1f)
				dir = Direction.East;
			if (vert < -0.1f)
				dir = Direction.South;
			if (horz < -0.1f)
				dir = Direction.West;		
			if (dir != Direction.None)
			{
				Movement(dir);
			}
		}

		if (Input.GetButtonDown(actionButton)){
			Action();
		}
	}

	void FixedUpdate()
	{
		if (!_head)
			return;

		// A step happens every _time + 1 fixed updates; with _time 3 the countdown runs 3, 2, 1, 0
		// and moves on the fourth.
		if (_pendingTicks > 0) {
			_pendingTicks--;
		} else {		
			_pendingTicks = _time;
			Vector2 headPreviousPosition = _head.CurrentPosition();

            Vector3 headPreviousWorldPosition = _head.transform.position;
			if (CheckCanContinueMoving()) {
				_head.MoveTo(NextPosition());
				_movedDirection = _currentDirection;

				// Growing adds a tile at the head's old spot and leaves the body in place this
				// step, so length rises by one per step until it reaches _length.
				if (_length > _tail.Count) {
    				PlayerTile temp = Instantiate(bodyPrefab, headPreviousWorldPosition, bodyPrefab.transform.rotation, transform);
					temp.player = this;
					_tail.Enqueue(temp);
					return;
				} else if (_length < _tail.Count) {
					GameObject effect = GameObject.Instantiate(this.subLengthEffect, _tail.Peek().transform.position, Quaternion.identity);
					Destroy(effect, 5f);                    
					Destroy(_tail.Dequeue().gameObject);
				}

				// The farthest tile jumps to the head's old cell and becomes the nearest, which
				// moves the whole body by one cell.
				if (_tail.Count > 0) {			
					PlayerTile lastTail = _tail.Dequeue();
					lastTail.MoveTo(headPreviousPosition);
					_tail.Enqueue(lastTail);
				}
			}

		}
	}

	private Vector2 NextPosition()
	{
		CollisionEngine engine = CollisionEngine.Instance;
		Vector2 nextPosition = _head.CurrentPosition();
		nextPosition += _currentDirection.ToVector2 ();

		// Wraps at the edges: x of -1 becomes tamX - 1 and x equal to tamX becomes 0, and likewise
		// for y.
		if(nextPosition.x < 0){ 
			nextPosition.x = engine.tamX-1; 
		}
		else if(nextPosition.x == engine.tamX){ 
			nextPosition.x = 0; 
		}
		
		if(nextPosition.y < 0){ 
			nextPosition.y = engine.tamY-1; 
		}
		else if(nextPosition.y == engine.tamY){ 
			nextPosition.y = 0; 
		}	
		return nextPosition;
	}

	bool CheckCanContinueMoving() {
		Vector2 nextPosition = NextPosition ();

		if (CollisionEngine.Instance.IsFree(nextPosition))
		{
			return true;
		}


		// The occupant decides through UseMe; an occupant without ISmartObject does not block.
		ISmartObject obj = CollisionEngine.Instance.Get(nextPosition).GetComponent<ISmartObject>();
		if (obj)
		{
			return obj.UseMe(this);
		}
		Debug.Log("¿Deberíamos pasar por aquí?");
		return true;		
	}

	public void Grow(){
		// Length changes by 2 within 0 to 10, so 9 grows to 10.
		_length = Mathf.Clamp(_length + Constantes.DELTA_LENGTH, Constantes.MIN_LENGTH, Constantes.MAX_LENGTH);

        GameObject effect = null;

        if(_tail.Count > 0) {
            effect = GameObject.Instantiate(this.addLengthEffect, _tail.Peek().transform.position, Quaternion.identity);
        }
        else {
            effect = GameObject.Instantiate(this.addLengthEffect, _head.transform.position, Quaternion.identity);
        }

        Destroy(effect, 5f);
        Debug.Log("GROOOW!!");

	}

	public void Shrink(){
		_length = Mathf.Clamp(_length - Constantes.DELTA_LENGTH, Constantes.MIN_LENGTH, Constantes.MAX_LENGTH);
	   	Debug.Log("SHRNK!!");
	}

	public void IncreaseSpeed()
	{
		// A lower delay is faster; with limits 1 and 21, IncreaseSpeed takes 2 to 1 and
		// DecreaseSpeed takes 20 to 21.
		_time = (uint)Clamp((int)_time - Constantes.DELTA_SPEED, Constantes.MAX_SPEED, Constantes.MIN_SPEED);
	}

	public void DecreaseSpeed()
	{
		_time = (uint)Clamp((int)_time + Constantes.DELTA_SPEED, Constantes.MAX_SPEED, Constantes.MIN_SPEED);
	}

	static int Clamp(int value, int min, int max) {
	    	if (value < min) {
		      value = min;
		    } else if (value > max) {
		      value = max;
		    }
		    return value;
	}

    public void PlayerDies ()
    {
		Debug.Log ("¡¡¡ I DIE !!");
		GetComponent<AudioSource>().Play();
        Spawn();
    }

    public void PerformHitEffect()
    {
		GameObject effect = GameObject.Instantiate(this.hitEffect, _head.transform.position, Quaternion.identity);
        Destroy(effect, 5f);
    }
}
