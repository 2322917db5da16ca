// The towers game: scene 0 the menu (BB_menu, ChooseText and the menu helpers), scene 1 "game": five
// stages of walls and cells, the tower crane (stages 0-1), the mobile crane (from stage 2), the
// load carrier TopHookPos with its two loads, the screens, ads and analytics.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>
	/// Registers the menu and game builders after setting the bundle identifier. TowersMenu wires
	/// BB_menu to five level buttons and the back and home buttons, while TowersGame creates the
	/// screens, the LevelGenerator with five stages of walls and cells, both cranes and the load
	/// carrier, assigning each into LevelGenerator fields. The helpers build named sprite arrays,
	/// set private serialized fields by reflection and create the hanging loads. Order matters
	/// where a later object needs an earlier one, as the carrier's body must exist before its loads
	/// are joined to it.
	/// </summary>
	static void Towers ()
	{
		Host.SetBundleIdentifier ("com.cranes.towers");
		Host.Scene (0, "menu", TowersMenu);
		Host.Scene (1, "game", TowersGame);
	}

	static Sprite[] Sprites (string name, int n)
	{
		Sprite[] s = new Sprite[n];
		for (int i = 0; i < n; i++)
			s [i] = new Sprite { name = name + i };
		return s;
	}

	/// A private serialized field, as the engine sets it from the scene.
	static void Set (object o, string field, object value)
	{
		// The field is looked up among the non-public instance fields of the object's runtime
		// type; if the name is not found GetField returns null and SetValue throws.
		o.GetType ().GetField (field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue (o, value);
	}

	static void Analytics (AppType type)
	{
		LANRIDORFlurry f = Go ("LANRIDORFlurry").AddComponent<LANRIDORFlurry> ();
		f.appType = type;
		// Both key fields are private, which is why they go through Set.
		Set (f, "_iosFreeApiKey", "IOS-FREE-KEY");
		Set (f, "_androidGooglePlayApiKey", "GOOGLE-PLAY-KEY");
	}

	static void TowersMenu ()
	{
		Analytics (AppType.GooglePlay_iOsFree);
		GameObject cam = Go ("MenuCamera");
		cam.tag = "MainCamera";
		// The pinch-zoom script gets the menu camera's Camera component, created in the same
		// expression.
		Go ("PinchZoom").AddComponent<PinchZoom> ().cameras = new [] { cam.AddComponent<Camera> () };
		Go ("Crosspromo").AddComponent<GBNHZCrosspromoShow> ();
		Go ("YouTube").AddComponent<ButtonYouTube> ();

		Transform canvas = Host.UIObject ("Canvas").transform;
		GameObject panel = Panel ("LevelsPanel", canvas, false);
		BB_menu menu = Go ("Menu").AddComponent<BB_menu> ();
		menu.Stars = Sprites ("Star", 4);
		menu.Locked = new Sprite { name = "Locked" };
		menu.Open = new Sprite { name = "Open" };
		menu.MoneyText = Label ("Money", canvas).gameObject;
		menu.LevelsPanel = panel;
		menu.UI_Levels = new GameObject[5];
		for (int i = 0; i < 5; i++) {
			// Each of the five level buttons gets an image child and a label numbered from 1.
			GameObject b = Panel ("Level" + i, panel.transform, true);
			b.AddComponent<Image> ();
			Panel ("Image", b.transform, true).AddComponent<Image> ();
			Label ("Text", b.transform, (i + 1).ToString ());
			menu.UI_Levels [i] = b;
		}
		Label ("Difficulty", panel.transform).gameObject.AddComponent<ChooseText> ();

		ShowHide sh = Go ("ShowHide").AddComponent<ShowHide> ();
		sh.menu = new [] { panel };
		sh.btn1 = Panel ("BackButton", canvas, true);
		sh.btn2 = Panel ("HomeButton", canvas, true);
		// Back and home stand 100 apart at y 700, and Resizer receives the same two buttons.
		sh.btn1.transform.position = new Vector3 (800, 700, 0);
		sh.btn2.transform.position = new Vector3 (900, 700, 0);
		Go ("Resizer").AddComponent<Resizer> ().btn = new [] { sh.btn1, sh.btn2 };
	}

	static void TowersGame ()
	{
		Material alpha = Mat ("Alpha"), brick = Mat ("Brick"), concrete = Mat ("Concrete");
		// Cells 4.8 across on the 5-unit grid below leave 0.2 between neighbours; walls are 3.8
		// across.
		Mesh wall = Cube (3.8f, 3, 0.3f), cell = Cube (4.8f, 0.3f, 4.8f);
		wall.name = "WallMesh";
		cell.name = "CellMesh";
		GameObject text = Host.Prefab ("ScoreTextMesh");
		text.AddComponent<TextMesh> ();
		GameObject video = Host.Prefab ("RewardedVideo");
		video.AddComponent<GBNHZshowReward> ();

		Transform canvas = Host.UIObject ("Canvas").transform;
		GameManager gm = Go ("GameManager").AddComponent<GameManager> ();
		gm.screenGame = Panel ("ScreenGame", canvas, true);
		gm.screenPause = Panel ("ScreenPause", canvas, false);
		gm.screenWin = Panel ("ScreenWin", canvas, false);
		gm.screenLose = Panel ("ScreenLose", canvas, false);
		gm.screenAds = Panel ("ScreenAds", canvas, false);
		gm.Tutor1 = Panel ("Tutor1", canvas, false);
		gm.Tutor2 = Panel ("Tutor2", canvas, false);
		Transform screen = gm.screenGame.transform;
		Label ("BestScore", screen).gameObject.AddComponent<bestScore> ();
		Text score = Label ("Score", screen);
		// ScoreText is handed the Text of its own label.
		score.gameObject.AddComponent<ScoreText> ().score = score;
		GameObject rewardButton = Panel ("RewardButton", gm.screenAds.transform, true);
		GBNHZbtnReward reward = rewardButton.AddComponent<GBNHZbtnReward> ();
		reward.rewardedVideo = video;
		reward.rewardType = 1;
		reward.text = Label ("RewardText", rewardButton.transform, "Earn 500 gold");
		Go ("GBNHZinit").AddComponent<GBNHZinit> ();
		Go ("GBNHZshow").AddComponent<GBNHZshow> ();
		Analytics (AppType.GooglePlay_iOsFree);
		GameObject cam = Go ("MainCamera", null, 0, 15, -30);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera> ();
		Go ("Scaffold", null, 0, 0, 12).AddComponent<SetPos> ();
		Box (Go ("Ground", null, 0, -0.5f, 0), 200, 1, 200, false);

		LevelGenerator lg = Go ("LevelGenerator").AddComponent<LevelGenerator> ();
		lg.cellsListA = new List<GameObject> ();
		lg.cellsListD = new List<GameObject> ();
		lg.wallsListA = new List<GameObject> ();
		lg.wallsListD = new List<GameObject> ();
		lg.RandomLow = 2;
		lg.RandomHight = 3;
		lg.radius = 10;
		lg.HardnessDistance = 1;
		lg.hDistance = lg.lDistance = lg.wDistance = 0.5f;
		lg.yRot = 5;
		lg.AlphaMat = alpha;
		lg.ScoreTextMesh = text;
		lg.GlassButton = Panel ("GlassButton", screen, false);
		lg.StartText = Label ("StartText", screen);
		lg.TcScreen = Panel ("TowerCraneScreen", screen, true);
		lg.cSreen = Panel ("MobileCraneScreen", screen, false);
		GameObject preview = Go ("Preview", screen);
		// The preview is created under the game screen, and its CreatorObj gets the preview's own
		// mesh filter and renderer.
		lg.creatorObj = preview.AddComponent<CreatorObj> ();
		lg.creatorObj.mesh = preview.AddComponent<MeshFilter> ();
		lg.creatorObj.meshrend = preview.AddComponent<MeshRenderer> ();

		lg.MissionObjWall = new Transform[5];
		lg.MissionObjCell = new Transform[5];
		lg.StartPos = new Transform[5];
		lg.CameraPos = new GameObject[5];
		lg.Ceilings = new GameObject[5];
		lg.Glass = new GameObject[5];
		lg.lvlObject = new GameObject[10];
		lg.cranePos = new GameObject[3];
		for (int s = 0; s < 5; s++) {
			// Stages are 3.5 apart: stage 2 starts at y 7, its walls are centred at 8.5 (half the
			// 3 height above the floor) and its cells at 10.25, so a cell's top ends 0.1 below the
			// next stage at 10.5.
			float y = 3.5f * s;
			lg.MissionObjWall [s] = Go ("Walls" + s, null, 0, y, 0).transform;
			lg.MissionObjCell [s] = Go ("Cells" + s, null, 0, y, 0).transform;
			for (int i = 0; i < 3; i++) {
				// Each stage has three walls and three cells at x -5, 0 and 5; walls stand at z 5
				// with the "Wall" tag, cells at z 0.
				Solid ("Wall" + s + i, lg.MissionObjWall [s], new Vector3 (5 * i - 5, y + 1.5f, 5), wall, brick).tag = "Wall";
				Solid ("Cell" + s + i, lg.MissionObjCell [s], new Vector3 (5 * i - 5, y + 3.25f, 0), cell, concrete);
			}
			// Every stage's start position is (-5,5,-8), the spot of TopHookPos below.
			lg.StartPos [s] = Go ("StartPos" + s, null, -5, 5, -8).transform;
			lg.CameraPos [s] = Go ("CameraPos" + s, null, 0, y + 12, -20);
			lg.Ceilings [s] = Panel ("Ceiling" + s, null, false);
			lg.Glass [s] = Panel ("Glass" + s, null, false);
			// lvlObject holds two floors per stage, so stage s fills slots 2s and 2s+1 of its ten.
			lg.lvlObject [2 * s] = Panel ("Floor" + 2 * s, null, false);
			lg.lvlObject [2 * s + 1] = Panel ("Floor" + (2 * s + 1), null, false);
			// Only three crane positions, at x 20 and z -20, -16 and -12; the first is where the
			// mobile crane stands.
			if (s < 3)
				lg.cranePos [s] = Go ("CranePos" + s, null, 20, 0, -20 + 4 * s);
		}

		GameObject tower = Go ("TowerCrane", null, -12, 0, 0);
		TowerCraneControl tc = tower.AddComponent<TowerCraneControl> ();
		tc.baseCrane = Go ("TowerBase", tower.transform, -12, 0, 0);
		// The platform is 25 up, and the trolley starts 6 out from the base, at x -6.
		tc.platformCrane = Go ("TowerPlatform", tc.baseCrane.transform, -12, 25, 0);
		tc.hookBase = Go ("Trolley", tc.platformCrane.transform, -6, 25, 0);
		tc.hookRope = Go ("TowerRope", tc.hookBase.transform, -6, 25, 0);
		// Turned 90° about x, the rope's local forward points down and its z scale of 10 stretches
		// it, so the hook at local forward 1 ends 10 below the trolley, at y 15.
		tc.hookRope.transform.rotation = Quaternion.Euler (90, 0, 0);
		tc.hookRope.transform.localScale = new Vector3 (1, 1, 10);
		tc.hook = Go ("TowerHook", tc.hookRope.transform);
		tc.hook.transform.localPosition = Vector3.forward;
		tc.hook.tag = "Rope";
		Box (tc.hook, 0.6f, 0.6f, 0.06f, false);
		tc.baseMoves = new [] { Go ("BaseMove0", null, -12, 0, -6), Go ("BaseMove1", null, -12, 0, 6) };
		tc.hookMoves = new [] { Go ("HookMove0", tc.platformCrane.transform, -9, 25, 0), Go ("HookMove1", tc.platformCrane.transform, 6, 25, 0) };
		tc.speedRotBase = 20;
		tc.SpeedRotHook = 40;
		tc.speedMoveBase = 2;
		tc.speedMoveHook = 2;
		tc.minRopeScale = 2;
		tc.maxRopeScale = 24;
		lg.towerCrane = tower;

		GameObject mobile = Go ("MobileCrane", null, 20, 0, -20);
		BuildingCraneControl bc = mobile.AddComponent<BuildingCraneControl> ();
		bc.baseCrane = Go ("CraneBase", mobile.transform, 20, 0, -20);
		bc.platformCrane = Go ("Boom", bc.baseCrane.transform, 20, 3, -20);
		bc.hookBase = Go ("BoomHead", bc.platformCrane.transform, 20, 15, -12);
		bc.hookRope = Go ("CraneRope", bc.hookBase.transform, 20, 15, -12);
		// Turned 180° about x, the rope's local up points down; with scale y 5 the hook at local
		// up 1 ends 5 below the boom head, at y 10.
		bc.hookRope.transform.rotation = Quaternion.Euler (180, 0, 0);
		bc.hookRope.transform.localScale = new Vector3 (1, 5, 1);
		bc.hook = Go ("CraneHook", bc.hookRope.transform);
		bc.hook.transform.localPosition = Vector3.up;
		Box (bc.hook, 0.6f, 0.12f, 0.6f, false);
		Body (bc.hook, false);
		bc.speedRotBase = 20;
		bc.SpeedRotHook = 40;
		bc.BaseRoot = new [] { Go ("BaseRoot0", null, 30, 3, -20) };
		bc.speedMoveHook = 2;
		bc.minRopeScale = 1;
		bc.maxRopeScale = 14;
		bc.maxangle = 60;
		bc.maxanglea = 90;
		SetScaleRope fit = Go ("CraneRopeFit", bc.hookBase.transform, 20, 15, -12).AddComponent<SetScaleRope> ();
		// The fit's box is 1 long in z with its centre at 0.5, so it runs outward from the pivot
		// and scaling z lengthens it away from the boom head only.
		Box (fit.gameObject, 0.1f, 0.1f, 1, false).center = new Vector3 (0, 0, 0.5f);
		fit.Target = bc.hook;
		fit.Rope = fit.gameObject;
		// HookBottom at y 9 is 1 below the crane hook.
		fit.center = Go ("HookBottom", bc.hook.transform, 20, 9, -12).transform;
		fit.speedScale = 5;
		lg.crane = mobile;
		lg.hook = bc.hook;

		GameObject top = Go ("TopHookPos", null, -5, 5, -8);
		// The carrier gets its body before TowersLoad runs, because each load's joint connects to
		// the carrier's Rigidbody.
		Body (top, true);
		Box (top, 0.5f, 0.5f, 0.5f, true);
		lg.GR = top.AddComponent<GrabTheRope> ();
		lg.GR.Grabobj = top;
		// GrabPlace is the tower crane's hook, tagged "Rope" above.
		lg.GR.GrabPlace = tc.hook;
		lg.GR.ScoreTextMesh = text;
		lg.TopHookPos = top;
		// Wall and cell loads share one spot under the carrier; transportObj and the sling's
		// Target start on the wall load.
		lg.transportsObj = new [] { TowersLoad ("WallLoad", top, text), TowersLoad ("CellLoad", top, text) };
		lg.transportObj = lg.transportsObj [0].GetComponent<TransportObj> ();
		RopeConstruct rc = top.AddComponent<RopeConstruct> ();
		rc.centerPos = top.transform;
		rc.Target = lg.transportsObj [0];
		rc.Left = Go ("SlingLeft", top.transform);
		rc.Right = Go ("SlingRight", top.transform);
		rc.Direction = Vector3.right;
		rc.MoveD = 0.05f;
		rc.points = new List<Vector3> ();
	}

	/// A load hanging 2.5 below the carrier on a joint; LevelGenerator gives it the piece's mesh.
	static GameObject TowersLoad (string name, GameObject top, GameObject text)
	{
		Vector3 p = top.transform.position;
		// The load's position is taken from the carrier, so it starts 2.5 directly below it.
		GameObject g = Go (name, top.transform, p.x, p.y - 2.5f, p.z);
		TransportObj t = g.AddComponent<TransportObj> ();
		t.mesh = g.AddComponent<MeshFilter> ();
		t.meshrend = g.AddComponent<MeshRenderer> ();
		// t.rigid is the load's own body, the one the joint below links to the carrier.
		t.rigid = Body (g, false);
		t.ScoreText = text;
		g.AddComponent<Joint> ().connectedBody = top.GetComponent<Rigidbody> ();
		return g;
	}
}
