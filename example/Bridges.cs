// The bridges game: scene 0 an empty menu (the code has none), scene 1 the main location with the
// car crane, scene 2 winter with the car crane, scene 3 islands with the tower crane, the Derek
// crane and the barge. Missions: bridge 0 levels 0 and 1, bridge 1 level 0, and on islands level 4
// (the Derek level).
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>
	/// Registers layers 13 and 14 and four scene builders with Host, scene 0 only creating an empty
	/// "Menu" object. Each builder creates its objects through the shared Go, Box, Body and Panel
	/// helpers and wires them into a mission manager. Pieces and Points return arrays that go
	/// straight into manager fields, so array order is mission and slot order. Main and winter
	/// share the car crane from CarCrane, while islands builds a tower crane and a Derek crane that
	/// starts inactive. Every hook gets a grab component pointing back at its scene's manager.
	/// </summary>
	static void Bridges ()
	{
		Host.SetLayer (13, "PlacedPiece");
		Host.SetLayer (14, "MissionSite");
		Host.Scene (0, "menu", () => Go ("Menu"));
		Host.Scene (1, "bridges", BridgesMain);
		Host.Scene (2, "winter", BridgesWinter);
		Host.Scene (3, "islands", BridgesIslands);
	}

	/// Mission pieces under one inactive parent, each with mesh, renderer and collider. Winter and
	/// islands meshes are modelled in units of 0.0075 with their pivot at the bottom.
	static GameObject[] Pieces (string name, bool modelled, params Vector3[] at)
	{
		// Pieces hang under one parent named after the set, and each is named name_index, so the
		// second piece of "Bridge0_1" is "Bridge0_1_1".
		Transform parent = Go (name).transform;
		// With the 0.0075 scale the modelled mesh comes out about 3 by 1 by 4 (400, 133.33 and
		// 533.33 times 0.0075), against 4 by 1 by 3 for the plain one; all pieces of a set share
		// this one mesh.
		Mesh mesh = modelled ? Cube (400, 133.33f, 533.33f) : Cube (4, 1, 3);
		if (modelled) {
			// The vertex array is copied out, shifted and assigned back, because editing the
			// returned array alone leaves the mesh unchanged; 66.67 is half the 133.33 height.
			Vector3[] v = mesh.vertices;
			for (int i = 0; i < v.Length; i++)
				v [i].y += 66.67f;
			mesh.vertices = v;
		}
		Material stone = Mat ("Stone");
		GameObject[] pieces = new GameObject[at.Length];
		for (int i = 0; i < at.Length; i++) {
			pieces [i] = Solid (name + "_" + i, parent, at [i], mesh, stone);
			// Scale is set per piece, so the shared mesh keeps its modelled units; BridgesIslands
			// later overrides this scale for Mission_0_4.
			if (modelled)
				pieces [i].transform.localScale = Vector3.one * 0.0075f;
		}
		// Deactivating only the parent hides the whole set at once while each piece keeps its own
		// active flag, so the set appears as soon as the parent is activated.
		parent.gameObject.SetActive (false);
		return pieces;
	}

	/// <summary>
	/// Every hook in the three scenes comes from here: a unit box and a body at the position passed
	/// in, under the given parent.
	/// </summary>
	static GameObject Hook (string name, Transform parent, Vector3 at)
	{
		GameObject hook = Go (name, parent, at.x, at.y, at.z);
		Box (hook, 1, 1, 1, true);
		Body (hook, true);
		return hook;
	}

	/// The car crane of scenes 1 and 2: base, arm (elevation 10 at the start) and a hook below the
	/// arm's tip, kept there by BB_HookPosition.
	static GameObject CarCrane (out GameObject hook)
	{
		GameObject crane = Go ("Crane");
		// The arm is a child of the base, so turning the base carries the arm, tip, line and
		// everything under them.
		BB_CarCraneRotation rot = crane.AddComponent<BB_CarCraneRotation> ();
		rot.BaseOfCrane = Go ("CraneBase", crane.transform).transform;
		rot.ArmOfCrane = Go ("Arm", rot.BaseOfCrane, 0, 2, -10).transform;
		rot.ArmOfCrane.rotation = Quaternion.Euler (0, 0, 90) * Quaternion.Euler (0, 10, 0);
		Transform tip = Go ("ArmTip", rot.ArmOfCrane).transform;
		// The tip stands 25 along the arm's local z, the arm's length.
		tip.localPosition = new Vector3 (0, 0, 25);
		// The tip's world position is read only after the arm's rotation is set, so the hook
		// starts 3 below the raised tip and not below an unrotated arm.
		hook = Hook ("Hook", crane.transform, tip.position - new Vector3 (0, 3, 0));
		// The builders read this component back with GetComponent for their grab scripts, so it
		// has to be added before CarCrane returns.
		hook.AddComponent<BB_HookPosition> ().CopySource = tip;
		GameObject tros = Go ("Tros", tip);
		// The line hangs from the tip, and its scaler is given the hook as its other end.
		tros.AddComponent<BB_TrosScaler> ().Hook = hook;
		return crane;
	}

	static Transform[] Points (string name, params Vector3[] at)
	{
		// Each point is named name plus index with no separator, e.g. "CraneSpawn2"; the array
		// keeps the argument order, so a repeated position gives several slots at one place.
		Transform[] t = new Transform[at.Length];
		for (int i = 0; i < at.Length; i++)
			t [i] = Go (name + i, null, at [i].x, at [i].y, at [i].z).transform;
		return t;
	}

	static void BridgesMain ()
	{
		GameObject cam = Go ("MainCamera", null, 0, 20, -30);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera> ();
		Transform canvas = Host.UIObject ("Canvas").transform;
		GameObject hook;
		GameObject crane = CarCrane (out hook);
		BB_MissionManager mm = Go ("MissionManager").AddComponent<BB_MissionManager> ();
		mm.RedTexture = new Texture { name = "Red" };
		// Plain pieces are 1 high and centred, so y 0.5 rests them on y 0, and the z steps of 3
		// (6, 9, 12) match the plain mesh's last extent of 3; bridge sites are 30 apart in x.
		mm.Mission_0_0 = Pieces ("Bridge0_0", false, new Vector3 (0, 0.5f, 6), new Vector3 (0, 0.5f, 9), new Vector3 (0, 0.5f, 12));
		mm.Mission_0_1 = Pieces ("Bridge0_1", false, new Vector3 (30, 0.5f, 6), new Vector3 (30, 0.5f, 9));
		mm.Mission_1_0 = Pieces ("Bridge1_0", false, new Vector3 (60, 0.5f, 6), new Vector3 (60, 0.5f, 9));
		Vector3 bridge1 = new Vector3 (60, 0, 0);
		// Four spawn slots for three missions: slots 2 and 3 both stand at the bridge 1 site.
		mm.CraneSpawnPoints = Points ("CraneSpawn", new Vector3 (0, 0, 0), new Vector3 (30, 0, 0), bridge1, bridge1);
		mm.Crane = crane;
		mm.GreetingsPanel = Panel ("GreetingsPanel", canvas, false);
		mm.WinPanel = Panel ("WinPanel", canvas, false);
		// The grab script goes on the hook from CarCrane and reads that hook's BB_HookPosition, so
		// CarCrane must run first.
		BB_GrabPiece grab = hook.AddComponent<BB_GrabPiece> ();
		grab.MM = mm;
		grab.BBH = hook.GetComponent<BB_HookPosition> ();

		BB_BridgeDisabler dis = Go ("BridgeDisabler").AddComponent<BB_BridgeDisabler> ();
		// BridgeNames and BridgeParts pair by index, so "LevelStars0_1_0" goes with Part0_1_0.
		dis.BridgeNames = new [] { "LevelStars0_0_0", "LevelStars0_0_1", "LevelStars0_1_0" };
		dis.BridgeParts = new [] { Go ("Part0_0_0"), Go ("Part0_0_1"), Go ("Part0_1_0") };
		dis.BridgeLengths = new [] { 2, 3 };
		BB_CabelsEnabler cab = Go ("CabelsEnabler").AddComponent<BB_CabelsEnabler> ();
		// The two cables pair by index with the two requirement names, and BridgePartsGO reuses
		// the disabler's first two parts, so both scripts act on the same Part0_0_0 and Part0_0_1
		// objects.
		cab.Cabels = new [] { Panel ("Cable0", null, false), Panel ("Cable1", null, false) };
		cab.BridgePartsReqsForCabels = new [] { "LevelStars0_0_0", "LevelStars0_0_1" };
		cab.BridgePartsGO = new [] { dis.BridgeParts [0], dis.BridgeParts [1] };
		BB_CameraSwitcher sw = Go ("CameraSwitcher").AddComponent<BB_CameraSwitcher> ();
		// The first mount repeats the camera's start position (0,20,-30); the others give a side
		// view at (20,10,0) and a high one at (0,40,10).
		sw.CameraPositions = Points ("CameraMount", new Vector3 (0, 20, -30), new Vector3 (20, 10, 0), new Vector3 (0, 40, 10));
		sw.Camer = cam;
		GameObject water = Host.Prefab ("Water");
		// The water lies at y -1, one below the base of the bridge pieces, before BB_Initializer
		// receives it.
		water.transform.position = new Vector3 (0, -1, 0);
		Go ("Initializer").AddComponent<BB_Initializer> ().prefabsToInitialize = new [] { water };
		GameObject sign = Go ("Sign", null, 5, 0, -5);
		Mesh arrow = new Mesh ();
		arrow.vertices = new [] { new Vector3 (1, 0, 2), new Vector3 (-1, 1, 0), new Vector3 (0, 2, -3) };
		sign.AddComponent<MeshFilter> ().mesh = arrow;
		sign.AddComponent<RotatePivot180> ();
		GameObject detail = Go ("Detail", null, -5, 0, -5);
		Box (detail, 1, 1, 1, false);
		GameObject last = Go ("DetailEnd", detail.transform, -5, 0, -3);
		// The end's box is 0.5 high with its centre raised 0.25, so its bottom sits at the
		// object's origin; the centre is also moved 1 along z.
		Box (last, 2, 0.5f, 4, false).center = new Vector3 (0, 0.25f, 1);
		FitCollider fit = Go ("FitCollider").AddComponent<FitCollider> ();
		// DetailEnd is a child of Detail and moves with it; FitCollider is given Detail alone,
		// flagged as the start.
		fit.details = new [] { detail };
		fit.isStart = true;
	}

	static void BridgesWinter ()
	{
		Go ("MainCamera").tag = "MainCamera";
		Transform canvas = Host.UIObject ("Canvas").transform;
		GameObject hook;
		GameObject crane = CarCrane (out hook);
		BB_MissionManager_Winter mm = Go ("MissionManager").AddComponent<BB_MissionManager_Winter> ();
		mm.RedTexture = new Texture { name = "Red" };
		// Modelled pieces have their pivot at the bottom, so they stand at y 0, and the z step of
		// 4 (6, 10) matches their scaled depth of 4.
		mm.Mission_0_0 = Pieces ("Bridge0_0", true, new Vector3 (0, 0, 6), new Vector3 (0, 0, 10));
		mm.Mission_0_1 = Pieces ("Bridge0_1", true, new Vector3 (30, 0, 6), new Vector3 (30, 0, 10));
		mm.Mission_1_0 = Pieces ("Bridge1_0", true, new Vector3 (60, 0, 6), new Vector3 (60, 0, 10));
		Vector3 bridge1 = new Vector3 (60, 0, 0);
		// Five spawn slots, the last three all at the bridge 1 site.
		mm.CraneSpawnPoints = Points ("CraneSpawn", new Vector3 (0, 0, 0), new Vector3 (30, 0, 0), bridge1, bridge1, bridge1);
		mm.Crane = crane;
		mm.GreetingsPanel = Panel ("GreetingsPanel", canvas, false);
		mm.WinPanel = Panel ("WinPanel", canvas, false);
		// The winter manager and grab types are wired just like the main scene's, the hook's
		// BB_HookPosition included.
		BB_GrabPiece_Winter grab = hook.AddComponent<BB_GrabPiece_Winter> ();
		grab.MM = mm;
		grab.BBH = hook.GetComponent<BB_HookPosition> ();
	}

	static void BridgesIslands ()
	{
		// The islands camera starts 30 short of the crane column at z 400 and 5 below the tower
		// top at 45.
		GameObject cam = Go ("MainCamera", null, 0, 40, 370);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera> ();
		Transform canvas = Host.UIObject ("Canvas").transform;
		BB_MissionManager_Islands mm = Go ("MissionManager").AddComponent<BB_MissionManager_Islands> ();
		mm.RedTexture = new Texture { name = "Red" };
		// Bridge 0 pieces run along z at height 14, 4 apart: 395, 399 and 403 for level 0, 407 and
		// 411 for level 1; bridge 1's at 387 and 391 come just before them.
		mm.Mission_0_0 = Pieces ("Bridge0_0", true, new Vector3 (0, 14, 395), new Vector3 (0, 14, 399), new Vector3 (0, 14, 403));
		mm.Mission_0_1 = Pieces ("Bridge0_1", true, new Vector3 (0, 14, 407), new Vector3 (0, 14, 411));
		// The Derek level's two pieces lie along x at -11 and -15, on the Derek side of the
		// column, which stands at x -6.
		mm.Mission_0_4 = Pieces ("Bridge0_4", true, new Vector3 (-11, 20, 400), new Vector3 (-15, 20, 400));
		// 16 deep, so that the Derek hook's line at z 400 crosses each piece on the barge, 7 behind its slot.
		foreach (GameObject piece in mm.Mission_0_4)
			piece.transform.localScale = new Vector3 (0.0075f, 0.0075f, 0.03f);
		mm.Mission_1_0 = Pieces ("Bridge1_0", true, new Vector3 (0, 14, 387), new Vector3 (0, 14, 391));
		// These two positions feed the spawn points, the barge places and the cranes built below,
		// so moving one here moves all of them together.
		Vector3 tower = new Vector3 (0, 45, 400), derek = new Vector3 (-6, 22, 400);
		// Six slots: index 4 is the Derek level and uses the Derek spot, every other index the
		// tower.
		mm.CraneSpawnPoints = Points ("CraneSpawn", tower, tower, tower, tower, derek, tower);
		Vector3 barge = new Vector3 (6, 10, 400), bargeDerek = new Vector3 (-6, 10, 400);
		// Barge places follow the same indexing: index 4 puts the barge at x -6 under the Derek
		// crane, the rest at x 6.
		mm.BargePlaces = Points ("BargePlace", barge, barge, barge, barge, bargeDerek, barge);
		mm.Barge = Go ("Barge");
		mm.GreetingsPanel = Panel ("GreetingsPanel", canvas, false);
		mm.WinPanel = Panel ("WinPanel", canvas, false);
		mm.DerekCameraButton = Panel ("DerekCameraButton", canvas, false);
		mm.TowerCraneJoystick = (RectTransform)Panel ("TowerJoystick", canvas, true).transform;
		mm.CameraDerekDefault = Go ("CameraDerekDefault", null, -20, 30, 380).transform;
		mm.Camer = cam;

		GameObject crane = Go ("TowerCrane", null, tower.x, tower.y, tower.z);
		BB_TowerCraneControls tc = crane.AddComponent<BB_TowerCraneControls> ();
		// Base and trolley are created at the tower position itself, and the trolley is rolled 90°
		// about z.
		tc.TowerBase = Go ("TowerBase", crane.transform, tower.x, tower.y, tower.z);
		tc.HookBase = Go ("Trolley", tc.TowerBase.transform, tower.x, tower.y, tower.z);
		tc.HookBase.transform.rotation = Quaternion.Euler (0, 0, 90);
		// The tower hook hangs at y 30, 15 below the trolley at 45, and is parented to the trolley
		// so it travels with it.
		tc.Hook = Hook ("Hook", tc.HookBase.transform, new Vector3 (tower.x, 30, tower.z));
		Go ("TowerTros", tc.HookBase.transform, tower.x, tower.y, tower.z).AddComponent<BB_TrosScaler> ().Hook = tc.Hook;
		mm.Crane = crane;

		GameObject strange = Go ("DerekCrane", null, derek.x, derek.y, derek.z);
		// The whole Derek crane is deactivated right after creation, so its hook, line, wheel and
		// tracks are added as inactive children and stay hidden until the crane is activated.
		strange.SetActive (false);
		BB_DerekCraneControls dc = strange.AddComponent<BB_DerekCraneControls> ();
		// The Derek hook starts at (-7,23,400), one left of and one above the crane origin; its
		// line starts at (-7,25,400), 2 above the hook.
		dc.Hook = Hook ("DerekHook", strange.transform, derek + new Vector3 (-1, 1, 0));
		Go ("DerekTros", strange.transform, derek.x - 1, derek.y + 3, derek.z).AddComponent<BB_DerekCraneTrosScaler> ().Hook = dc.Hook;
		// Wheel and tracks sit 1 below the origin, the tracks 1 to either side in z, and both
		// tracks share the "Track" material.
		dc.Wheels = new [] { Go ("DerekWheel", strange.transform, derek.x, derek.y - 1, derek.z) };
		GameObject right = Go ("TrackRight", strange.transform, derek.x, derek.y - 1, derek.z + 1);
		GameObject left = Go ("TrackLeft", strange.transform, derek.x, derek.y - 1, derek.z - 1);
		right.AddComponent<MeshRenderer> ().sharedMaterial = Mat ("Track");
		left.AddComponent<MeshRenderer> ().sharedMaterial = Mat ("Track");
		dc.TracksRight = new [] { right };
		dc.TracksLeft = new [] { left };
		mm.StrangeCrane = strange;
		mm.BB_DCC = dc;

		// Both hooks get identical grab scripts that know both crane controllers and the one
		// manager; each also gets its own mount named after the hook, "HookCameraMount" and
		// "DerekHookCameraMount". The Derek hook is inactive at this point, which AddComponent
		// allows.
		foreach (GameObject h in new [] { tc.Hook, dc.Hook }) {
			BB_GrabPiece_Islands grab = h.AddComponent<BB_GrabPiece_Islands> ();
			grab.MM = mm;
			grab.BB_TCC = tc;
			grab.BB_DCC = dc;
			grab.CameraPlaceChildren = Go (h.name + "CameraMount", h.transform).transform;
		}
	}
}
