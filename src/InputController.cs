/*
 * Polls keyboard and joystick controls for up to four player slots and forwards each slot's
 * direction and action presses to the delegates registered with RegisterMovementAndAction, in
 * registration order. It also activates players: initialPlayers of them at Start and others when
 * their join key is pressed. The players array and the active flags share indices, with slot 1 at
 * index 0.
 */
using UnityEngine;
using System.Collections.Generic;

public class InputController : MonoBehaviour
{
	public delegate void MoveDelegate(Direction direction);
	public delegate void ActionDelegate();

	public class PlayerEvents{
		private MoveDelegate movement = null;
		private ActionDelegate action = null;
		public PlayerEvents(MoveDelegate movement, ActionDelegate action)
		{
			this.movement = movement;
			this.action = action;
		}
		public MoveDelegate Movement
		{
			get { return movement; }
			set { movement = value; }
		}
		public ActionDelegate Action
		{
			get { return action; }
			set { action = value; }
		}
	}

	private static InputController _instance;
	/// <summary>
	/// Found lazily through the GameObject tagged InputController, which must exist when first
	/// read.
	/// </summary>
	public static InputController Instance
	{
		get {
			if (_instance == null) {
				_instance = GameObject.FindGameObjectWithTag("InputController").GetComponent<InputController>();
			}
			return _instance;
		}
	}

	/// <summary>
	/// The returned index is the slot, so the first registration gets WASD and the fourth gets the
	/// second joystick.
	/// </summary>
	public int RegisterMovementAndAction(MoveDelegate md, ActionDelegate ad)
	{
		playersEvents.Add (new PlayerEvents(md, ad));
		return playersEvents.Count - 1; // Devolvemos siempre el último elemento registrado
	}		

	public Player[] players;
	public int initialPlayers = 0;
	private bool[] currentPlayers;
	private List<PlayerEvents> playersEvents;

	/// <summary>
	/// Both lists are created here, before Start fills currentPlayers.
	/// </summary>
	void Awake() {
		playersEvents = new List<PlayerEvents> ();
		currentPlayers = new bool[players.Length];
	}

	void Start() {
		
		for(int i = 0; i < initialPlayers;i++) {
			players[i].Add();
			currentPlayers[i] = true;		
		}

		for(int i = initialPlayers; i < players.Length;i++) {
			currentPlayers[i] = false;
		}

	}

	void Update() {
		
		// Only slots that have a registration are polled.
		if(playersEvents.Count >= 1) {
			Player1Input(playersEvents[0]);
		}
		if(playersEvents.Count >= 2) {
			Player2Input(playersEvents[1]);
		}
		if(playersEvents.Count >= 3) {
			Player3Input(playersEvents[2]);
		}
		if(playersEvents.Count >= 4) {
			Player4Input(playersEvents[3]);
		}
		
		// Space and RightControl are also the action keys of slots 1 and 2.
		AddingPlayersInGame(KeyCode.Space, 1);
		AddingPlayersInGame(KeyCode.RightControl, 2);
		AddingPlayersInGame(KeyCode.F3, 3);
		AddingPlayersInGame(KeyCode.F4, 4);
	}
		
	void Player1Input(PlayerEvents ev){
		KeyboardInput(ev, KeyCode.W, KeyCode.A, KeyCode.S, KeyCode.D, KeyCode.Space);
	}

	void Player2Input(PlayerEvents ev){
		KeyboardInput(ev, KeyCode.UpArrow, KeyCode.LeftArrow, KeyCode.DownArrow, KeyCode.RightArrow, KeyCode.RightControl);
	}

	void Player3Input(PlayerEvents ev){
		JoystickInput(ev, "x axis", "y axis", KeyCode.Joystick1Button0);
	}

	void Player4Input(PlayerEvents ev){
		JoystickInput(ev, "P2 x axis", "P2 y axis", KeyCode.Joystick2Button0);
	}

	public int CurrentNumPlayers{
		get {
			int temp = 0;
			for (int i = 0; i < currentPlayers.Length; ++i) {
				if(currentPlayers[i])
					temp++; //No usamos currentPlayer.Length porque así nos toleramos en futuras mejoras el uso de una lista y no un array
			}
			return temp;
		}
	}		


	/// <summary>
	/// nextPlayer is 1-based; a slot joins only once and later presses are ignored.
	/// </summary>
	void AddingPlayersInGame(KeyCode keyAdding, int nextPlayer){
		bool pressStart = Input.GetKeyDown(keyAdding);
		 
		if (pressStart && currentPlayers[(nextPlayer-1)] == false) {
			players[(nextPlayer-1)].Add();
			currentPlayers[(nextPlayer-1)] = true;
		}
	}

	private void JoystickInput(PlayerEvents ev, string xAxis, string yAxis, KeyCode action)
	{
		Direction dir = Direction.None;
		float horz = Input.GetAxis(xAxis);
		float vert = Input.GetAxis(yAxis);

		Debug.Log (" JoystickInput "+ horz+" " + vert);
		// Later checks override earlier ones, so a diagonal resolves West over South over East
		// over North; 0.1 is the dead zone.
		if (vert > 0.1f)
			dir = Direction.North;		
		if (horz > 0.1f)
			dir = Direction.East;
		if (vert < -0.1f)
			dir = Direction.South;
		if (horz < -0.1f)
			dir = Direction.West;		
		if (dir != Direction.None)
			ev.Movement (dir);
		

		if (Input.GetKeyDown(action)){
			ev.Action();
		}
	}

	private void KeyboardInput(PlayerEvents ev, KeyCode up, KeyCode left, KeyCode down, KeyCode right, KeyCode action)
	{
		// Keys pressed in the same frame resolve right over down over left over up; only key-down
		// events count, so holding a key turns once.
		Direction dir = Direction.None;
		if (Input.GetKeyDown(up))
			dir = Direction.North;		
		if (Input.GetKeyDown(left))
			dir = Direction.West;
		if (Input.GetKeyDown(down))
			dir = Direction.South;
		if (Input.GetKeyDown(right))
			dir = Direction.East;		
		if (dir != Direction.None)
			ev.Movement (dir);
		
		if (Input.GetKeyDown(action)){
			ev.Action();
		}		
	}
}
