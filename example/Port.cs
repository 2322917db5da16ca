// The port game: scene 0 the menu (MenuManager with its four screens, and the older Menu with its
// level buttons), scene 1 "game": the excavator crane (Main, LevelController), its touch controls,
// containers and drop places, an obstacle, the terrain with a dig place, a crate, a truck, a ship.
// The crane turns about its root: the hook hangs under the arm's holder, 8 out at the start.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>
	/// Registers layer 8 for terrain raycasts and two scene builders. The menu builder fills two
	/// menu scripts with panels, buttons and sprites, and the game builder assembles the excavator
	/// crane from a chain of child transforms, wires its GUI and LevelController, and places the
	/// props. The level counts per location appear twice, as playerInfo.LevelsCount in the menu and
	/// as the levels array in the game, both {6, 2, 1, 1, 1}. Many props stand about 8 from the
	/// origin, the hook's reach at the start.
	/// </summary>
	static void Port ()
	{
		Host.SetLayer (8, "TerrainForRaycast");
		Host.Scene (0, "menu", PortMenu);
		Host.Scene (1, "game", PortGame);
	}

	static void PortMenu ()
	{
		Transform canvas = Host.UIObject ("Canvas").transform;
		MenuManager mm = Go ("MenuManager").AddComponent<MenuManager> ();
		mm.MainMenu = (RectTransform)Panel ("MainMenu", canvas, true).transform;
		mm.CountryMenu = (RectTransform)Panel ("CountryMenu", canvas, false).transform;
		mm.LocationsMenu = (RectTransform)Panel ("LocationsMenu", canvas, false).transform;
		mm.LevelMenu = (RectTransform)Panel ("LevelMenu", canvas, false).transform;
		mm.blocked = new Sprite { name = "Blocked" };
		mm.unlocked = new Sprite { name = "Unlocked" };
		mm.star = Sprites ("Star", 5);
		mm.textLoading = Panel ("TextLoading", canvas, false);
		mm.playerInfo.LevelsCount = new [] { 6, 2, 1, 1, 1 };
		// Five location buttons, one per entry of LevelsCount.
		mm.locationButtons = new GameObject[5];
		for (int i = 0; i < 5; i++) {
			mm.locationButtons [i] = Panel ("Location" + i, mm.LocationsMenu, true);
			mm.locationButtons [i].AddComponent<Image> ();
		}
		// Six level buttons, the largest count in LevelsCount, each with an image child and a
		// label numbered from 1.
		mm.lvlButtons = new GameObject[6];
		for (int i = 0; i < 6; i++) {
			GameObject b = Panel ("LevelButton" + i, mm.LevelMenu, true);
			b.AddComponent<Image> ();
			Panel ("Image", b.transform, true).AddComponent<Image> ();
			Label ("Text", b.transform, (i + 1).ToString ());
			mm.lvlButtons [i] = b;
		}

		Menu menu = Go ("Menu").AddComponent<Menu> ();
		menu.start_GUI = Panel ("StartGUI", canvas, true);
		menu.level_select_GUI = Panel ("LevelSelectGUI", canvas, false);
		Image[] stars = new Image[10];
		// Star images are named Stars1 to Stars10 and then handed one by one to level1Stars
		// through level10Stars.
		for (int i = 0; i < 10; i++)
			stars [i] = Panel ("Stars" + (i + 1), menu.level_select_GUI.transform, true).AddComponent<Image> ();
		menu.level1Stars = stars [0];
		menu.level2Stars = stars [1];
		menu.level3Stars = stars [2];
		menu.level4Stars = stars [3];
		menu.level5Stars = stars [4];
		menu.level6Stars = stars [5];
		menu.level7Stars = stars [6];
		menu.level8Stars = stars [7];
		menu.level9Stars = stars [8];
		menu.level10Stars = stars [9];
		menu.stars1 = new Sprite { name = "OneStar" };
		menu.stars2 = new Sprite { name = "TwoStars" };
		menu.loadScreen = Panel ("LoadScreen", canvas, false);
		menu.levelLocked = new GameObject[8];
		menu.levelOpened = new GameObject[8];
		for (int i = 0; i < 8; i++) {
			menu.levelLocked [i] = Panel ("Locked" + (i + 1), menu.level_select_GUI.transform, true);
			menu.levelOpened [i] = Panel ("Opened" + (i + 1), menu.level_select_GUI.transform, true);
		}
		// Buttons count from 1, and levelID carries the same number as the name.
		for (int i = 1; i <= 4; i++) {
			GameObject b = Panel ("Level" + i + "Button", menu.level_select_GUI.transform, true);
			b.AddComponent<Button> ();
			b.AddComponent<levelButton> ().levelID = i;
		}
	}

	static void PortGame ()
	{
		GameObject cam = Go ("MainCamera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera> ();
		Go ("LOD").AddComponent<LODcam> ().lodDistances [8] = 150;
		Transform canvas = Host.UIObject ("Canvas").transform;

		GameObject terrain = Go ("Terrain", null, -20, -1, -20);
		terrain.tag = "terrain";
		// Layer 8 is the one Port registers as TerrainForRaycast.
		terrain.layer = 8;
		TerrainData data = new TerrainData ();
		data.heightmapResolution = 33;
		data.size = new Vector3 (40, 2, 40);
		// Every height is 0.5 of the 2-unit vertical size, so the surface is 1 above the terrain
		// origin at y -1, that is at y 0; the 40 by 40 size from (-20,-20) centres the terrain on
		// the origin.
		float[,] flat = new float[33, 33];
		for (int z = 0; z < 33; z++)
			for (int x = 0; x < 33; x++)
				flat [z, x] = 0.5f;
		// The 33 by 33 array matches heightmapResolution and is indexed [z, x], the order of the
		// loop above.
		data.SetHeights (0, 0, flat);
		terrain.AddComponent<Terrain> ().terrainData = data;
		terrain.AddComponent<TerrainCollider> ();
		terrain.AddComponent<TerrainDeformer> ();

		// Both drop places receive this container as their prefab; its Marker sits 1.5 above its
		// origin and its COM child 0.5 below for GoodsCenterOfMass.
		GameObject container = Host.Prefab ("Container");
		container.tag = "Container";
		Box (container, 2, 2, 2, false);
		Body (container, false);
		container.AddComponent<Joint> ();
		container.AddComponent<Container> ();
		Go ("Marker", container.transform).transform.localPosition = new Vector3 (0, 1.5f, 0);
		GoodsCenterOfMass com = container.AddComponent<GoodsCenterOfMass> ();
		com.target = Go ("COM", container.transform).transform;
		com.target.localPosition = new Vector3 (0, -0.5f, 0);

		GameObject excavator = Go ("Excavator");
		GameObject gc = Go ("GoodsController");
		GoodsController goods = gc.AddComponent<GoodsController> ();
		GameObject places = Go ("DropPlaces", null, 0, 0, -8);
		goods.dropPlaces = new List<DropPlace> ();
		for (int i = 0; i < 2; i++) {
			// Drop places stand at x -2 and 2 on z -8, each highlight 4 up above its place; the
			// list keeps this order.
			GameObject p = Go ("DropPlace" + i, places.transform, i == 0 ? -2 : 2, 1, -8);
			Box (p, 3, 3, 3, true);
			Go ("Marker", p.transform);
			DropPlace dp = p.AddComponent<DropPlace> ();
			dp.prefab = container;
			dp.highlight = Go ("DropHighlight" + i, p.transform, p.transform.position.x, 4, -8);
			goods.dropPlaces.Add (dp);
		}
		Go ("DropLabel", places.transform, 0, 4, -8).AddComponent<TextMesh> ().gameObject.AddComponent<TextLookInCamera> ();
		goods.blocksPlace = Go ("BlocksPlace", null, 8, 1, 0).transform;
		// goodsToWin equals the number of drop places built above.
		goods.goodsToWin = 2;

		Main main = excavator.AddComponent<Main> ();
		excavator.AddComponent<AudioSource> ();
		main.body = Go ("Body", excavator.transform, 0, 3, 0).transform;
		main.body.localRotation = Quaternion.Euler (270, 0, 0);
		main.arm1 = Go ("Arm", main.body, 0, 3, 0).transform;
		// 53.13° has cosine 0.6 and sine 0.8, so the 10-unit holder offset splits into 8 out and 6
		// up; from the arm's root at height 3 the holder ends at (8,9,0), where the camera rig
		// starts, and the hook hangs 3 below at (8,6,0).
		main.arm1.localRotation = Quaternion.Euler (0, 53.13f, 0);
		main.hook_holder = Go ("HookHolder", main.arm1).transform;
		main.hook_holder.localPosition = new Vector3 (0, 0, 10);
		GameObject hook = Hook ("CRAHOOK", excavator.transform, new Vector3 (8, 6, 0));
		main.hook = hook.transform;
		hook hk = hook.AddComponent<hook> ();
		hk.jointTarget = Body (Go ("JointTarget", hook.transform, 8, 6, 0), true);
		// The help bone sits 0.5 below the hook under PseudoCargo.
		hk.helpBoneTransform = Go ("HelpBone", Go ("PseudoCargo", hook.transform, 8, 6, 0).transform, 8, 5.5f, 0).transform;
		// The bucket sits 0.3 above the hook's centre and moves with the hook as its child.
		GameObject bucket = Go ("Digger", hook.transform, 8, 6.3f, 0);
		bucket.tag = "bucket";
		Box (bucket, 0.8f, 0.4f, 0.8f, false);
		bucket.AddComponent<Bucket> ();
		main.bucket = bucket.transform;
		// The second camera slot stays null until the rig exists, then takes CamPos1, which rides
		// on the rig that follows the holder.
		main.cameraPositions = new [] { Go ("CamPos0", excavator.transform, 0, 12, -12).transform, null };
		GameObject rig = Go ("CameraRig", null, 8, 9, 0);
		SmoothOnlyFollow follow = rig.AddComponent<SmoothOnlyFollow> ();
		follow.target = main.hook_holder;
		main.cameraPositions [1] = Go ("CamPos1", rig.transform, 8, 15, -10).transform;
		Go ("HookShadow").AddComponent<FollowPosition> ().target = hook.transform;

		GameObject gui = Panel ("GameGUI", canvas, true);
		// gameGUI and pauseGUI are lists Main already holds; the builder appends one panel to
		// each.
		main.gameGUI.Add (gui);
		main.pauseGUI.Add (Panel ("PauseGUI", canvas, false));
		// Sliders stand at GUI x 830 and 920, 90 apart, each 60 wide and 400 tall from y 200.
		main.holder_slider = PortSlider ("HolderSlider", gui.transform, 830);
		main.bucket_slider = PortSlider ("BucketSlider", gui.transform, 920);
		GameObject stick = Panel ("JoystickBase", gui.transform, true);
		stick.transform.position = new Vector3 (150, 150, 0);
		main.crane_joystick = Panel ("Knob", stick.transform, true).AddComponent<Joystick> ();
		main.win_button = Panel ("WinButton", canvas, false);
		main.loseScreen = Panel ("LoseScreen", canvas, false);
		main.loadingText = Panel ("LoadingText", canvas, false);
		main.ambient = Go ("Ambient");

		LevelController lc = excavator.AddComponent<LevelController> ();
		lc.excavator = excavator.transform;
		lc.dropplaces = places.transform;
		lc.mission_goal = Label ("MissionGoal", gui.transform);
		Transform place = Go ("ExcavatorPlace").transform;
		// For location l every LevelPack array gets levels[l] slots, e.g. six for location 0, the
		// same counts the menu's LevelsCount holds.
		int[] levels = { 6, 2, 1, 1, 1 };
		lc.locations = new LevelPack[5];
		for (int l = 0; l < 5; l++) {
			LevelPack pack = lc.locations [l] = new LevelPack ();
			pack.excavatorPlaces = new Transform[levels [l]];
			pack.bridges = new GameObject[levels [l]];
			pack.tutorials = new GameObject[levels [l]];
			pack.startPositions = new int[levels [l]];
			for (int i = 0; i < levels [l]; i++) {
				// All levels share one ExcavatorPlace transform, and each bridge starts inactive
				// at (0,0,-8), the drop places' z.
				pack.excavatorPlaces [i] = place;
				pack.bridges [i] = Go ("Bridge" + l + "_" + i, null, 0, 0, -8);
				pack.bridges [i].SetActive (false);
				pack.tutorials [i] = Panel ("Tutorial" + l + "_" + i, canvas, false);
			}
		}
		// Start positions default to 0; only level 1 of location 0 uses 1.
		lc.locations [0].startPositions [1] = 1;
		lc.level1 = new [] { Panel ("LevelOneSign", null, false) };
		// Levels 2 to 10 share one empty array; only level1 has a sign.
		lc.level2 = lc.level3 = lc.level4 = lc.level5 = lc.level6 = lc.level7 = lc.level8 = lc.level9 = lc.level10 = new GameObject[0];
		lc.skyCalm = Mat ("SkyCalm");
		lc.skyStorm = Mat ("SkyStorm");
		GameObject ship = Go ("Ship", null, 0, 0, -20);
		lc.swayShip = ship.AddComponent<SwayShip> ();
		lc.swayShip.eulerBase = new Vector3 (5, 0, 5);
		Go ("Smoke", ship.transform, 0, 5, -20).AddComponent<ParticleSystem> ().gameObject.AddComponent<REmitter> ();

		// The obstacle at (-8,1,0), the buoy at (-5.66,1,5.66) and the crate at (-5.66,0.5,-5.66)
		// are all 8 from the origin (5.66 × √2 ≈ 8), as are the pad at about 7.97 and the dig
		// place at (0,0,8): on the circle the 8-out hook sweeps as the crane turns.
		Box (Go ("Obstacle", null, -8, 1, 0), 1, 2, 1, false).gameObject.AddComponent<Obstacles> ();
		Box (Go ("Buoy", null, -5.66f, 1, 5.66f), 1, 2, 1, true).gameObject.AddComponent<Obstacles> ();
		GameObject dig = Go ("DigPlace", null, 0, 0, 8);
		dig.tag = "DiggingPlace";
		Box (dig, 3, 2, 3, true);
		dig.AddComponent<DigPlace> ().highlight = Go ("DigHighlight", dig.transform, 0, 3, 8);
		GameObject truck = Go ("Truck", null, 20, 0, 0);
		truck.AddComponent<truck> ().highlight = Go ("TruckHighlight", truck.transform, 20, 4, 0);
		GameObject crate = Go ("Crate", null, -5.66f, 0.5f, -5.66f);
		crate.tag = "crate";
		Box (crate, 1, 1, 1, false);
		crate.AddComponent<crate> ();
		GameObject pad = Go ("Pad", null, -7.5f, -0.25f, -2.7f);
		pad.tag = "ground";
		Box (pad, 3, 0.5f, 3, false);
	}

	/// A vertical slider, -1 at its top and 1 at its bottom, at x in GUI coordinates.
	static Slider PortSlider (string name, Transform parent, float x)
	{
		// Widget creates the slider as its own object, which is then moved under the given parent.
		Slider s = Widget<Slider> (name, new Rect (x, 200, 60, 400));
		s.transform.SetParent (parent);
		s.minValue = -1;
		s.maxValue = 1;
		return s;
	}
}
