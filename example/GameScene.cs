// The game scene, built in code as the Unity editor's scene file would hold it; the art is blank placeholders.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class GameScene
{
	public const string Name = "Game";

	/// <summary>The players' colours, in the order of Constantes.Tags.</summary>
	public static readonly string[] Colours = { "Blue", "Red", "Green", "Yellow" };
	/// <summary>
	/// Spawn cell and starting heading for each colour, indexed like Colours and Constantes.Tags.
	/// Blue starts at (2, 2) heading east and Red at (21, 9) heading west; every cell lies inside
	/// the 24 by 12 grid set up in Build.
	/// </summary>
	static readonly (int x, int y, Direction direction)[] Spawns =
		{ (2, 2, Direction.East), (21, 9, Direction.West), (2, 9, Direction.East), (21, 2, Direction.West) };

	/// <summary>Registers the builder, so that a scene reload builds it again, and loads the scene.</summary>
	public static void Open()
	{
		// Registering has to come first, because Engine.Load looks the builder up in Scenes by
		// name. Calling Open again, as each test's constructor does, just replaces the entry and
		// rebuilds the scene.
		Engine.Scenes[Name] = Build;
		Engine.Load(Name);
	}

	/// <summary>
	/// With no parent the object is a root. An inactive parent also keeps its children out of
	/// activeInHierarchy.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, string tag = "Untagged", bool active = true)
	{
		var go = new GameObject(name) { tag = tag };
		go.transform.parent = parent?.transform;
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// Runs inside Engine.Load, where SetActive and AddComponent wake no scripts until the build
	/// returns. So every field set here after AddComponent is in place before any Awake or
	/// OnEnable.
	/// </summary>
	static void Build()
	{
		Make("Main Camera", tag: "MainCamera").AddComponent<Camera>();
		var grid = Make("CollisionEngine").AddComponent<CollisionEngine>();
		grid.tamX = 24;
		grid.tamY = 12;

		var hud = Make("HUD").AddComponent<FeedbackChangeGame>();
		// One panel per colour, in Colours order. Each panel's first child is its text, and the
		// text's first child is its help image; the tests reach both with GetChild(0).
		hud.panels = Colours.Select(colour => {
			var panel = Placeholder(colour + " panel", hud.gameObject);
			var text = Make(colour + " HUD", panel);
			text.AddComponent<Text>();
			Placeholder(colour + " help", text).AddComponent<HelpChangeMode>();
			return panel.AddComponent<HideShowPanel>();
		}).ToArray();

		var timer = Make("Timer", active: false);
		timer.AddComponent<Text>();
		var menu = Placeholder("Menu", null);

		// Prefabs stay under an inactive root, so they run no scripts themselves.
		var prefabs = Make("Prefabs", active: false);
		var rankingPanel = Make("Ranking", active: false);
		var ranking = rankingPanel.AddComponent<RankingController>();
		// The item prefabs sit under the inactive Prefabs root, tagged with the colour plus
		// Player; the tests compare these tags with the ranking's names.
		ranking.itemsPrefabs = Colours.Select(colour => {
			var item = Make(colour + " item", prefabs, colour + "Player");
			var label = Make(colour + " points", item).AddComponent<Text>();
			var canvas = item.AddComponent<PlayerCanvasController>();
			canvas.pointsLabel = label;
			return canvas;
		}).ToArray();
		ranking.continueButtons = Colours.Select(colour => colour + "Action").ToArray();

		var managerObject = Make("GameManager");
		managerObject.AddComponent<AudioSource>();
		// The manager's own AudioSource is separate from the two music sources on its children. At
		// a round's end the tests expect it to play while both music sources stop.
		var manager = managerObject.AddComponent<GameManager>();
		manager.tronMusic = Make("Tron music", managerObject).AddComponent<AudioSource>();
		manager.pillaPillaMusic = Make("Pilla pilla music", managerObject).AddComponent<AudioSource>();
		manager.TronEffect = ModePanel("TronEffect", prefabs);
		manager.PillaPillaEffect = ModePanel("PillaPillaEffect", prefabs);
		manager.playerHud = hud;
		manager.timer = timer.AddComponent<TimeCounterController>();
		manager.menuPanel = menu;
		manager.rankingPanel = rankingPanel;
		manager.gameField = Make("Field");

		var lengthUp = Placeholder("Length up effect", prefabs);
		var lengthDown = Placeholder("Length down effect", prefabs);
		var hit = Placeholder("Hit effect", prefabs);
		var homeEffect = Placeholder("Home effect", prefabs);
		// The effect prefabs are shared by all four players. The home effect gets a z speed of
		// 180, which the tests expect to turn it 90 degrees in half a second.
		homeEffect.AddComponent<PS_LocalRotate>().speed = new Vector3(0, 0, 180);

		for (int i = 0; i < Colours.Length; i++) {
			string colour = Colours[i], tag = Constantes.Tags.IntToTag(i);
			var player = Make(tag, prefabs, tag).AddComponent<Player>();
			player.gameObject.AddComponent<AudioSource>();
			// With initialTime 5 the head moves once every 6 fixed steps, which is 0.12 s at 0.02
			// s a step.
			player.initialLength = 4;
			player.initialTime = 5;
			// Names such as BlueHorizontal and BlueAction, the same ones Program feeds from the
			// keys.
			player.xAxis = colour + "Horizontal";
			player.yAxis = colour + "Vertical";
			player.actionButton = colour + "Action";
			player.headPrefab = Tile(colour + " head", prefabs, tag);
			player.headPrefab.gameObject.AddComponent<PlayerHeadUsesPlayer>();
			player.bodyPrefab = Tile(colour + " body", prefabs, tag);
			player.bodyPrefab.gameObject.AddComponent<PlayerBodyUsesPlayer>();
			player.addLengthEffect = lengthUp;
			player.subLengthEffect = lengthDown;
			player.hitEffect = hit;

			// The home is an inactive child of the player prefab, tagged like it; the tests find
			// it active once the player joins.
			var home = Make(colour + " home", player.gameObject, tag, active: false);
			player.home = home.AddComponent<HomeLogic>();
			player.home.player = player;
			player.home.homeEffect = homeEffect;
			home.AddComponent<HomeUsesPlayer>();
			home.AddComponent<AudioSource>();

			var spawner = Make(colour + " spawner", manager.gameField).AddComponent<PlayerSpawner>();
			// Field stays at the origin, so the local position is also the grid cell; Green's
			// spawner, for example, sits at (2, 9).
			spawner.transform.localPosition = new Vector3(Spawns[i].x, Spawns[i].y);
			spawner.direction = Spawns[i].direction;
			spawner.playerPrefab = player;
		}
	}

	static PlayerTile Tile(string name, GameObject prefabs, string tag) => Make(name, prefabs, tag).AddComponent<PlayerTile>();

	/// <summary>Blank art.</summary>
	static GameObject Placeholder(string name, GameObject parent)
	{
		var go = Make(name, parent);
		go.AddComponent<Image>();
		return go;
	}

	static GameObject ModePanel(string name, GameObject prefabs)
	{
		var panel = Placeholder(name, prefabs);
		panel.AddComponent<ShowAnimatedPanel>();
		return panel;
	}
}
