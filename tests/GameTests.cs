/*
 * Drives the game scene through Engine, one fixed 0.02 s step at a time, and checks joining,
 * steering, wrapping, collisions, homes, mode changes, scoring, the ranking, the effects and the
 * grid. The constructor reopens the scene, so every test starts from freshly built objects.
 * Helpers that press a button or set an axis step once straight afterwards, because Engine.Step
 * clears the input at its end. Other helpers step until the head changes cell and read positions
 * from the tiles. Homes land at random, so they are moved off the heads' rows wherever a chance
 * touch would change points or the HUD.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pada1.Utils;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

// The engine stand-in keeps its state in statics, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	/// <summary>
	/// Reloading kills every root object and clears pending coroutines, Invoke timers and
	/// destructions left by the previous test.
	/// </summary>
	public GameTests() => GameScene.Open();

	/// <summary>
	/// Read through a property each time, since a scene reload builds a new GameManager, as the
	/// restart test checks with NotSame.
	/// </summary>
	static GameManager Game => GameManager.instance;
	static CollisionEngine Grid => CollisionEngine.Instance;

	/// <summary>
	/// Steps round(seconds / 0.02) times, so Run(1) makes 50 steps; with keepHomesOff the homes are
	/// moved before every step.
	/// </summary>
	static void Run(float seconds, bool keepHomesOff = false)
	{
		for (int i = 0; i < Math.Round(seconds / Engine.FixedStep); i++) {
			if (keepHomesOff)
				KeepHomesOff();
			Engine.Step();
		}
	}

	/// <summary>
	/// The axis holds for this one step only. The turn shows in the head's next move, which may
	/// come several steps later.
	/// </summary>
	static void Steer(string axis, float value)
	{
		Engine.Axis(axis, value);
		Engine.Step();
	}

	static void Action(Player p)
	{
		Engine.Press(p.actionButton);
		Engine.Step();
	}

	/// <summary>Homes land at random and may be touched by chance; the tests keep them off the heads' rows.</summary>
	static Player Join(string colour)
	{
		Engine.Press(colour + "Action");
		Engine.Step();
		KeepHomesOff();
		return Object.FindObjectsOfType<Player>().Single(p => p.tag == colour + "Player");
	}

	static Vector2 Head(Player p) => Object.FindObjectsOfType<PlayerHeadUsesPlayer>()
		.Single(h => h.GetComponent<PlayerTile>().player == p).GetComponent<PlayerTile>().CurrentPosition();

	/// <summary>
	/// Tiles come in creation order, not in order along the body, so the tests sort them by
	/// position.
	/// </summary>
	static PlayerTile[] Body(Player p) => Object.FindObjectsOfType<PlayerBodyUsesPlayer>()
		.Select(b => b.GetComponent<PlayerTile>()).Where(t => t.player == p).ToArray();

	/// <summary>
	/// Returns the change of cell, e.g. (1, 0) for a move east. Across a wrap the change is large,
	/// such as (-23, 0) going from x 23 to 0. The loop has no limit if the head never moves.
	/// </summary>
	static (float, float) NextMove(Player p)
	{
		var from = Head(p);
		while (Head(p) == from)
			Engine.Step();
		return (Head(p).x - from.x, Head(p).y - from.y);
	}

	/// <summary>The 2x2 cells the home covers.</summary>
	static Vector2[] Cells(HomeLogic home)
	{
		// A home at (4, 6) covers (4, 6), (5, 6), (4, 7) and (5, 7).
		Vector2 at = home.CurrentPosition();
		return new[] { at, at + Vector2.right, at + Vector2.up, at + new Vector2(1, 1) };
	}

	static int Points(Player p) => Game.getPlayerPoints(p.tag);

	/// <summary>Fixed steps between two moves of the head.</summary>
	static int StepsPerMove(Player p)
	{
		// Waiting for one move first makes the count start right after a move, so it measures a
		// whole interval: 6 steps with initialTime 5.
		NextMove(p);
		int steps = 0;
		for (var next = Head(p); Head(p) == next; steps++)
			Engine.Step();
		return steps;
	}

	/// <summary>The body's length once it has had moves enough to reach it.</summary>
	static int SettledLength(Player p)
	{
		for (int moves = 0; moves <= Constantes.MAX_LENGTH; moves++)
			StepsPerMove(p);
		return Body(p).Length;
	}

	/// <summary>Moves the home until it covers none of the rows.</summary>
	static void KeepOff(HomeLogic home, params int[] rows)
	{
		// A home at y covers rows y and y + 1. For rows 2 and 3, a home at y = 1, 2 or 3 is moved
		// again, until it lands on a row that covers neither.
		while (rows.Any(r => r == home.CurrentPosition().y || r == home.CurrentPosition().y + 1))
			home.MoveRandom();
	}

	static void KeepHomesOff()
	{
		// Every active home is kept off every active player's start row, the rows the heads spawn
		// and first travel on.
		var homes = Object.FindObjectsOfType<HomeLogic>();
		foreach (var home in homes)
			KeepOff(home, homes.Select(h => h.player.startY).ToArray());
	}

	/// <summary>The visitor's head entering the owner's home, as the game calls it.</summary>
	static void Visit(Player owner, Player visitor)
	{
		// The home may move when it is visited, so the homes are kept off the heads' rows again
		// before the step.
		owner.home.GetComponent<HomeUsesPlayer>().UseMe(visitor);
		KeepHomesOff();
		Engine.Step();
	}

	/// <summary>Heads east to the home's columns, then north into it (the field wraps).</summary>
	static void DriveHome(Player p)
	{
		var sound = p.home.GetComponent<AudioSource>();
		Vector2 home = p.home.CurrentPosition();
		// Each Steer is one step, so this gives up after 2000 steps. The home's AudioSource
		// starting to play marks the arrival.
		for (int i = 0; i < 2000 && !sound.isPlaying; i++) {
			bool below = Head(p).x == home.x || Head(p).x == home.x + 1;
			Steer(below ? p.yAxis : p.xAxis, 1);
		}
		Assert.True(sound.isPlaying);
	}

	/// <summary>
	/// Clones get (Clone) appended to their names, and the effect prefabs themselves stay inactive,
	/// so only spawned effects count.
	/// </summary>
	static string[] Effects() => Object.FindObjectsOfType<Image>().Select(i => i.gameObject.name).Where(n => n.EndsWith(" effect(Clone)")).ToArray();

	static GameObject HudText(int player) => Game.playerHud.panels[player].transform.GetChild(0).gameObject;

	[Fact]
	public void FirstActionStartsTheRoundAndOthersJoinIt()
	{
		var blue = Join("Blue");
		Assert.False(Game.menuPanel.activeSelf);
		Assert.Equal("01:00", Game.timer.GetComponent<Text>().text);
		Assert.Equal("TronEffect(Clone)", Object.FindObjectsOfType<ShowAnimatedPanel>().Single().gameObject.name);
		Assert.True(Game.tronMusic.isPlaying && Game.pillaPillaMusic.isPlaying);
		Assert.Equal((1f, 0f), (Game.tronMusic.volume, Game.pillaPillaMusic.volume));
		var spawners = Object.FindObjectsOfType<PlayerSpawner>();
		// Spawners come back in creation order, so index 0 is Blue's and 1 is Red's, matching
		// Spawns in GameScene.
		Assert.Equal((Vector2)spawners[0].transform.localPosition, Head(blue));
		Assert.True(blue.home.gameObject.activeInHierarchy);
		Assert.All(Cells(blue.home), c => Assert.Same(blue.home, Grid.Get(c)));
		Assert.Equal(new[] { "BluePlayer" }, Game.ranking.Select(r => r.Name));
		Assert.False(HudText(0).activeSelf);

		Run(1);
		var red = Join("Red");
		Assert.Equal((Vector2)spawners[1].transform.localPosition, Head(red));
		Assert.True(red.home.gameObject.activeInHierarchy);
		Assert.Equal(2, Game.GetCurrentNumPlayers());
		Assert.False(HudText(1).activeSelf);
		Assert.True(HudText(2).activeSelf);
		// The second of Run plus the join's step has taken the timer from 01:00 to 00:59.
		Assert.Equal("00:59", Game.timer.GetComponent<Text>().text);
	}

	[Fact]
	public void AxesTurnTheHeadWhichMovesEveryInitialTimePlusOneStepsAndDrawsItsBody()
	{
		var blue = Join("Blue");
		// The head travels along row 2 and then turns north into row 3 in this test, so the home
		// must cover neither row.
		KeepOff(blue.home, 2, 3);
		var trail = new List<Vector2> { Head(blue) };
		// 36 steps with initialTime 5: the head moves at steps 1, 7, 13, 19, 25 and 31, that is,
		// whenever step % 6 == 1.
		for (int step = 1; step <= 6 * (blue.initialTime + 1); step++) {
			Engine.Step();
			Assert.Equal(step % (blue.initialTime + 1) == 1, Head(blue) != trail[^1]);
			if (Head(blue) != trail[^1])
				trail.Add(Head(blue));
		}
		// Six moves east from (2, 2) give x = 2 to 8 on row 2. The body is the 4 cells behind the
		// head, x = 4 to 7.
		Assert.Equal(Enumerable.Range(2, 7).Select(x => new Vector2(x, 2)), trail);
		Assert.Equal(trail.SkipLast(1).TakeLast(blue.initialLength), Body(blue).Select(t => t.CurrentPosition()).OrderBy(v => v.x));

		// Steering west while moving east has no effect; the next move is still east.
		Steer(blue.xAxis, -1);
		Assert.Equal((1f, 0f), NextMove(blue));
		Steer(blue.yAxis, 1);
		Assert.Equal((0f, 1f), NextMove(blue));
		Steer(blue.xAxis, -1);
		Assert.Equal((-1f, 0f), NextMove(blue));
		// Two turns within one move can't end opposite to the last move.
		Steer(blue.yAxis, 1);
		Steer(blue.xAxis, 1);
		Assert.Equal((0f, 1f), NextMove(blue));
	}

	[Fact]
	public void RunningIntoItsOwnBodyKillsThePlayerWhoRespawnsWithItsInitialLength()
	{
		var blue = Join("Blue");
		KeepOff(blue.home, 2, 3);
		// initialLength + 1 moves let the body reach its full 4 tiles before the head turns north,
		// west and then south, back onto its body.
		for (int move = 0; move <= blue.initialLength; move++)
			NextMove(blue);
		Steer(blue.yAxis, 1);
		NextMove(blue);
		Steer(blue.xAxis, -1);
		NextMove(blue);
		Steer(blue.yAxis, -1);
		for (int i = 0; i <= blue.initialTime && Points(blue) == 0; i++)
			Engine.Step();

		Assert.Equal(Constantes.Points.POINTS_LOST_HIT, Points(blue));
		Assert.True(blue.GetComponent<AudioSource>().isPlaying);
		Assert.Equal(new Vector2(blue.startX, blue.startY), Head(blue));
		Assert.Empty(Body(blue));
		Assert.Equal(blue.initialLength, SettledLength(blue));
	}

	[Fact]
	public void OwnHomeRewardsItsOwnerAndJumpsToAFreeSpot()
	{
		var blue = Join("Blue");
		DriveHome(blue);
		Assert.Equal(Constantes.Points.POINTS_WIN_MYHOME, Points(blue));
		Assert.True(HudText(0).activeSelf);
		Assert.Equal("My home, my rules", HudText(0).GetComponent<Text>().text);
		// The jump may land under the cell the head has just entered, which the head then holds.
		Assert.All(Cells(blue.home).Where(c => c != Head(blue)), c => Assert.Same(blue.home, Grid.Get(c)));
		Assert.Equal(new[] { "Home effect(Clone)", "Length up effect(Clone)" }, Effects().Order());
		// Steps per move grow by DELTA_SPEED, so after an own visit in TRON the head moves more
		// slowly.
		Assert.Equal((int)blue.initialTime + Constantes.DELTA_SPEED + 1, StepsPerMove(blue));
	}

	[Fact]
	public void ActionWithinTheWindowFlipsTheModeOncePerVisit()
	{
		var blue = Join("Blue");
		DriveHome(blue);
		// The first Action after the visit switches to PILLA_PILLA. A second Action within the
		// same visit leaves the mode as it is.
		Action(blue);
		Assert.Equal(GameType.PILLA_PILLA, Game.currentGameType);
		Assert.Equal(Constantes.PillaPilla.BG_COLOR, Camera.main.backgroundColor);
		Assert.Equal(Color.black, Game.timer.GetComponent<Text>().color);
		Assert.Contains("PillaPillaEffect(Clone)", Object.FindObjectsOfType<ShowAnimatedPanel>().Select(p => p.gameObject.name));
		Assert.Equal((0f, 1f), (Game.tronMusic.volume, Game.pillaPillaMusic.volume));
		Assert.False(HudText(0).activeSelf);
		Action(blue);
		Assert.Equal(GameType.PILLA_PILLA, Game.currentGameType);

		Visit(blue, blue);
		Action(blue);
		Assert.Equal(GameType.TRON, Game.currentGameType);
		Assert.Equal(Constantes.Tron.BG_COLOR, Camera.main.backgroundColor);
		Assert.Equal(Color.white, Game.timer.GetComponent<Text>().color);

		Visit(blue, blue);
		// Along its row, with the home off it, so no chance touch opens a new window.
		Steer(blue.xAxis, 1);
		NextMove(blue);
		KeepOff(blue.home, (int)Head(blue).y);
		// Waiting past TIME_CHANGE_GAME closes the window: the HUD text is hidden and Action
		// changes nothing.
		Run(Constantes.TIME_CHANGE_GAME + 0.1f);
		Assert.False(HudText(0).activeSelf);
		Action(blue);
		Assert.Equal(GameType.TRON, Game.currentGameType);
	}

	[Fact]
	public void RoundEndShowsTheRankingAndActionStartsAFreshRound()
	{
		var blue = Join("Blue");
		var red = Join("Red");
		Visit(blue, red);
		// Homes kept off the heads' rows, so no chance touch changes the points or the HUD.
		Run(Constantes.TIME_GAMEPLAY + 1.5f, keepHomesOff: true);
		Assert.False(Game.gameField.activeSelf);
		Assert.True(Game.rankingPanel.activeSelf);
		// The ranking is sorted by score, highest first, and the items follow its order, each
		// tagged with its player's name.
		Assert.Equal(Game.ranking.OrderByDescending(r => r.Score), Game.ranking);
		var items = Object.FindObjectsOfType<PlayerCanvasController>();
		Assert.Equal(Game.ranking.Select(r => r.Name), items.Select(i => i.tag));
		Assert.Equal(Game.ranking.Select(r => r.Score.ToString()), items.Select(i => i.pointsLabel.text));
		Assert.All(Enumerable.Range(0, 4), i => Assert.Equal("Action to restart", HudText(i).GetComponent<Text>().text));
		Assert.True(Game.GetComponent<AudioSource>().isPlaying);
		Assert.False(Game.tronMusic.isPlaying || Game.pillaPillaMusic.isPlaying);

		var finished = Game;
		Action(red);
		Engine.Step();
		Assert.NotSame(finished, Game);
		Assert.Empty(Game.ranking);
		Assert.True(Game.menuPanel.activeSelf && Game.gameField.activeSelf && !Game.rankingPanel.activeSelf);
		Assert.Equal("Action to start", HudText(1).GetComponent<Text>().text);
		Join("Red");
		Assert.Equal("01:00", Game.timer.GetComponent<Text>().text);
	}

	[Fact]
	public void EffectsPlayThenGo()
	{
		var blue = Join("Blue");
		var modePanel = Object.FindObjectsOfType<ShowAnimatedPanel>().Single();
		Run(0.25f);
		Assert.InRange(modePanel.transform.localScale.x, 1.1f, modePanel.finalScaleFactor - 0.1f);
		Assert.InRange(modePanel.GetComponent<Image>().color.a, 0.1f, 0.9f);
		Run(modePanel.timeScaling + 0.25f);
		// Uses == because the engine's operator treats a destroyed object as null, although the
		// reference itself is not null.
		Assert.True(modePanel == null);
		Assert.All(Enumerable.Range(1, 3), i => Assert.Equal(0, HudText(i).transform.GetChild(0).GetComponent<Image>().color.a));

		Visit(blue, blue);
		blue.PerformHitEffect();
		var spin = Object.FindObjectsOfType<PS_LocalRotate>().Single();
		// The rotation expected half a second later; with speed (0, 0, 180) it is a further 90
		// degrees about z.
		var turned = Quaternion.Euler(spin.speed * 0.5f) * spin.transform.rotation;
		Run(0.5f);
		Assert.Equal(turned.z, spin.transform.rotation.z, 3);
		Assert.Equal(3, Effects().Length);
		Run(5);
		Assert.Empty(Effects());

		var wall = new GameObject("Wall");
		wall.AddComponent<DestroyOnCollision>();
		wall.SendMessage("OnCollisionEnter2D", new Collision2D());
		Engine.Step();
		Assert.True(wall == null);
	}

	[Fact]
	public void GridRectanglesCoverExactlyTheirCells()
	{
		MonoBehaviour a = Game, b = Grid;
		Assert.True(Grid.IsRectFree(new Vector2(5, 5), 3, 2));
		Assert.True(Grid.PutRect(a, new Vector2(5, 5), 3, 2));
		// The rectangle at (5, 5), 3 wide and 2 high, covers x 5 to 7 and y 5 to 6. The loop
		// checks those cells and a one-cell border around them.
		for (uint x = 4; x <= 8; x++)
			for (uint y = 4; y <= 7; y++)
				Assert.Equal(x >= 5 && x <= 7 && y >= 5 && y <= 6, Grid.Get(x, y) == a);
		// A 2 by 2 square at (4, 4) reaches (5, 5), so it is not free. One at (8, 5) starts just
		// right of the rectangle, and a width of 0 covers no cell at all.
		Assert.False(Grid.IsRectFree(new Vector2(4, 4), 2, 2));
		Assert.True(Grid.IsRectFree(new Vector2(8, 5), 2, 2));
		Assert.True(Grid.IsRectFree(new Vector2(5, 5), 0, 2));

		Grid.Put(b, new Vector2(6, 6));
		Assert.Same(b, Grid.Get(6, 6));
		// Put replaced a as the occupant of (6, 6), and Remove frees the cell. RemoveRect still
		// returns true over the rectangle afterwards.
		Grid.Remove(new Vector2(6, 6));
		Assert.True(Grid.IsFree(new Vector2(6, 6)));
		Assert.True(Grid.RemoveRect(new Vector2(5, 5), 3, 2));
		Assert.True(Grid.IsRectFree(new Vector2(5, 5), 3, 2));
	}

	[Fact]
	public void BodyAndHeadCollisionsKillAndScoreByMode()
	{
		var blue = Join("Blue");
		var red = Join("Red");
		Run(1);
		var respawn = new Vector2(blue.startX, blue.startY);

		// TRON: the mover dies and the body's owner scores.
		Assert.False(Body(red)[0].GetComponent<PlayerBodyUsesPlayer>().UseMe(blue));
		Engine.Step();
		Assert.Equal((Constantes.Points.POINTS_LOST_HIT, Constantes.Points.POINTS_WIN_HIT), (Points(blue), Points(red)));
		Assert.Equal(respawn, Head(blue));
		Assert.Empty(Body(blue));
		Assert.Equal(new[] { "Hit effect(Clone)" }, Effects());

		// PILLA_PILLA: the owner dies and the mover scores.
		Game.AllowChangeGameType(blue.tag);
		Action(blue);
		int bluePoints = Points(blue), redPoints = Points(red);
		Assert.False(Body(red)[0].GetComponent<PlayerBodyUsesPlayer>().UseMe(blue));
		Engine.Step();
		Assert.Equal((bluePoints + Constantes.Points.POINTS_WIN_HIT, redPoints + Constantes.Points.POINTS_LOST_HIT), (Points(blue), Points(red)));
		Assert.Equal(new Vector2(red.startX, red.startY), Head(red));
		Assert.Equal(respawn, Head(blue));

		// Head on head: both die, whatever the mode.
		Run(0.5f);
		bluePoints = Points(blue);
		redPoints = Points(red);
		var redHead = Object.FindObjectsOfType<PlayerHeadUsesPlayer>().Single(h => h.GetComponent<PlayerTile>().player == red);
		Assert.False(redHead.UseMe(blue));
		Engine.Step();
		Assert.Equal((bluePoints + Constantes.Points.POINTS_LOST_HIT, redPoints + Constantes.Points.POINTS_LOST_HIT), (Points(blue), Points(red)));
		Assert.Equal((respawn, new Vector2(red.startX, red.startY)), (Head(blue), Head(red)));
	}

	[Fact]
	public void OwnHomeVisitsReachTheSpeedAndLengthBoundsInBothModes()
	{
		var blue = Join("Blue");
		Engine.Step();
		// Enough own visits to cross the whole range from MAX_SPEED to MIN_SPEED in DELTA_SPEED
		// steps, plus one.
		int visits = (Constantes.MIN_SPEED - Constantes.MAX_SPEED) / Constantes.DELTA_SPEED + 1;
		for (int i = 0; i < visits; i++)
			Visit(blue, blue);
		Assert.Equal(visits * Constantes.Points.POINTS_WIN_MYHOME, Points(blue));
		// In TRON, own visits lengthen the interval to MIN_SPEED + 1 steps and the body to
		// MAX_LENGTH. After the switch to PILLA_PILLA, the same visits bring them to MAX_SPEED + 1
		// and MIN_LENGTH.
		Assert.Equal(Constantes.MIN_SPEED + 1, StepsPerMove(blue));
		Assert.Equal(Constantes.MAX_LENGTH, SettledLength(blue));

		Visit(blue, blue);
		Action(blue);
		for (int i = 0; i < visits; i++)
			Visit(blue, blue);
		Assert.Equal(Constantes.MAX_SPEED + 1, StepsPerMove(blue));
		Assert.Equal(Constantes.MIN_LENGTH, SettledLength(blue));
	}

	[Fact]
	public void AnotherHomeCostsItsOwnerAndPaysTheVisitorInBothModes()
	{
		var blue = Join("Blue");
		var red = Join("Red");

		// TRON: the owner shrinks and speeds up.
		Visit(blue, red);
		// The visitor gains POINTS_WIN_OTHERHOME while the owner's points stay 0. The owner's
		// interval shrinks by DELTA_SPEED and its body by DELTA_LENGTH.
		Assert.Equal((0, Constantes.Points.POINTS_WIN_OTHERHOME), (Points(blue), Points(red)));
		Assert.Equal((int)blue.initialTime - Constantes.DELTA_SPEED + 1, StepsPerMove(blue));
		Assert.Equal(blue.initialLength - Constantes.DELTA_LENGTH, SettledLength(blue));

		// PILLA_PILLA: the owner grows and slows down.
		Game.AllowChangeGameType(red.tag);
		Action(red);
		Visit(blue, red);
		// In PILLA_PILLA the same visit reverses that change, bringing Blue back to its initial
		// interval and length.
		Assert.Equal((int)blue.initialTime + 1, StepsPerMove(blue));
		Assert.Equal(blue.initialLength, SettledLength(blue));
	}

	[Fact]
	public void RankingStaysSortedByPointsAndIgnoresUnknownNames()
	{
		var blue = Join("Blue");
		var red = Join("Red");
		var green = Join("Green");
		// Red 3, Green 1 and Blue 0 give the order red, green, blue, and the unknown name adds no
		// entry. Then Blue goes to 4 and Red to -2, giving blue, green, red.
		Game.AddPointsToPlayer(red.tag, 3);
		Game.AddPointsToPlayer("Nobody", 9);
		Game.AddPointsToPlayer(green.tag, 1);
		Assert.Equal(new[] { red.tag, green.tag, blue.tag }, Game.ranking.Select(r => r.Name));
		Game.AddPointsToPlayer(blue.tag, 4);
		Game.AddPointsToPlayer(red.tag, -5);
		Assert.Equal(new[] { blue.tag, green.tag, red.tag }, Game.ranking.Select(r => r.Name));
		Assert.Equal(new[] { 4, 1, -2 }, Game.ranking.Select(r => r.Score));
	}

	/// <summary>Heads the given way until the head crosses the edge.</summary>
	static void Wraps(Player p, string axis, float value, Func<Vector2, float> coordinate, float edge, float opposite)
	{
		Steer(axis, value);
		// 30 moves exceed both the 24 columns and the 12 rows, so the head reaches the edge from
		// any start.
		for (int move = 0; move < 30; move++) {
			float from = coordinate(Head(p));
			NextMove(p);
			// A head that was on the edge before the move must now be on the opposite edge.
			if (from == edge) {
				Assert.Equal(opposite, coordinate(Head(p)));
				return;
			}
		}
		Assert.Fail("the head never reached the edge");
	}

	[Fact]
	public void TheFieldWrapsAtEachEdge()
	{
		var blue = Join("Blue");
		// East from x 23 to 0, north from y 11 to 0, then west and south across the same edges the
		// other way.
		Wraps(blue, blue.xAxis, 1, v => v.x, Grid.tamX - 1, 0);
		Wraps(blue, blue.yAxis, 1, v => v.y, Grid.tamY - 1, 0);
		Wraps(blue, blue.xAxis, -1, v => v.x, 0, Grid.tamX - 1);
		Wraps(blue, blue.yAxis, -1, v => v.y, 0, Grid.tamY - 1);
	}

	[Fact]
	public void AnUntouchedHomeMovesEveryTenSeconds()
	{
		var blue = Join("Blue");
		var spot = blue.home.CurrentPosition();
		Run(Constantes.TIME_BETWEEN_HOME_MOVEMENT - 0.1f);
		Assert.Equal(spot, blue.home.CurrentPosition());
		var later = Enumerable.Range(0, 3).Select(_ => {
			Run(Constantes.TIME_BETWEEN_HOME_MOVEMENT);
			return blue.home.CurrentPosition();
		}).ToList();
		// A random move may land on the same spot, so three periods are sampled and only one has
		// to differ.
		Assert.Contains(later, p => p != spot);
	}

	[Fact]
	public void BasicAnimsEndOnTheEndValueThenCallBack()
	{
		var host = new GameObject("Anim").AddComponent<PS_LocalRotate>();
		var body = host.gameObject.AddComponent<Rigidbody2D>();
		var image = host.gameObject.AddComponent<Image>();
		var called = new List<object>();
		Quaternion quarter = Quaternion.Euler(new Vector3(0, 0, 90));
		// Five animations run side by side on one host, each over 0.5 s, and each callback records
		// its end value.
		host.StartCoroutine(BasicAnims.GoToCoroutine(host, new Vector3(3, 4, 0), 0.5f, h => called.Add(h.transform.position)));
		host.StartCoroutine(BasicAnims.RB2DGoToCoroutine(host, new Vector3(5, 6, 0), 0.5f, h => called.Add(body.position)));
		host.StartCoroutine(BasicAnims.ScaleAnimCoroutine(host.transform, Vector3.one, new Vector3(2, 2, 2), 0.5f, t => called.Add(t.localScale)));
		host.StartCoroutine(BasicAnims.RotationAnimCoroutine(host.transform, Quaternion.identity, quarter, 0.5f, t => called.Add(t.localRotation)));
		host.StartCoroutine(BasicAnims.ColorAnimCoroutine(image, Color.white, Color.black, 0.5f, i => called.Add(i.color)));
		Run(0.3f);
		Assert.Empty(called);
		Assert.InRange(host.transform.localScale.x, 1.1f, 1.9f);
		Run(0.3f);
		// At 0.6 s every callback has run, in the order the coroutines started, with exactly the
		// target values. The Rigidbody2D's position is a Vector2.
		Assert.Equal(new object[] { new Vector3(3, 4, 0), new Vector2(5, 6), new Vector3(2, 2, 2), quarter, Color.black }, called);
	}
}
