/*
 * Tests that drive the bridge-building scenes through the Play harness: the Host and Do calls load
 * scenes, set input axes, advance frames and send messages, and the asserts check game state.
 * PlayerPrefs is the shared state: it is set before a scene loads to choose the level and seed
 * progress, and it is read afterwards to check the stars and money awarded. Reach is the helper
 * most tests use. It steers the car crane's arm and hook to a point, which lets a piece be picked
 * up above its start and laid on a target.
 */
using UnityEngine;
using Xunit;

public class BridgesTests : Play
{
	public BridgesTests () : base ("bridges") { }

	/// <summary>
	/// ChosenLevel is written before Host.Load so that the loaded scene can read it. The 0.2 wait
	/// lets the scene's startup finish before the test looks at any object.
	/// </summary>
	static void Scene (int scene, int level = 0)
	{
		PlayerPrefs.SetInt ("ChosenLevel", level);
		Host.Load (scene);
		Do ("wait 0.2");
	}

	/// <summary>
	/// Reads the public SinglePiece field by reflection from the first MonoBehaviour on the named
	/// object, so it works with any manager type that has that field. If the field is missing,
	/// GetField gives null and the call throws.
	/// </summary>
	static GameObject Piece (string manager = "MissionManager")
	{
		Component mm = Host.Find (manager).GetComponent<MonoBehaviour> ();
		return (GameObject)mm.GetType ().GetField ("SinglePiece").GetValue (mm);
	}

	/// Drives the car crane with its axes until the hook stands at (z, y) below the arm's tip.
	static void Reach (float z, float y)
	{
		Transform tip = Host.Find ("ArmTip").transform, hook = Host.Find ("Hook").transform;
		for (int i = 0; i < 600; i++) {
			// Horizontal error is measured at the arm's tip but vertical error at the hook, since
			// the hook hangs below the tip on its own axis.
			float dz = tip.position.z - z, dy = hook.position.y - y;
			if (Mathf.Abs (dz) < 0.05f && Mathf.Abs (dy) < 0.05f)
				break;
			Host.Axis ("Vertical2", -Mathf.Clamp (dz, -1, 1));
			Host.Axis ("VerticalHookPosition", -Mathf.Clamp (dy, -1, 1));
			Host.Frame ();
		}
		// Both axes are zeroed so that the crane stands still for the following wait and for the
		// next Reach.
		Host.Axis ("Vertical2", 0);
		Host.Axis ("VerticalHookPosition", 0);
		Do ("wait 0.1");
	}

	[Fact]
	public void B1_MissionSetUpFromTheChosenLevel ()
	{
		// Level 0 is the default, so this loads the first mission list and shows the greetings
		// panel.
		Scene (1);
		BB_MissionManager mm = Get<BB_MissionManager> ("MissionManager");
		GameObject target = mm.Mission_0_0 [0];
		// Targets must be the same list instance as the chosen mission list, not a copy.
		Assert.Same (mm.Mission_0_0, mm.Targets);
		Assert.True (target.activeInHierarchy);
		Assert.False (mm.Mission_0_0 [1].activeSelf);
		// Layer 14 marks the target now open. B2 shows that filled targets and laid pieces move to
		// layer 13.
		Assert.Equal (14, target.layer);
		Assert.True (target.GetComponent<Collider> ().isTrigger);
		Assert.Equal ("Red", target.GetComponent<Renderer> ().material.mainTexture.name);
		Assert.Equal (new Vector3 (0, 18, 0), mm.SinglePiece.transform.position);
		Assert.Equal (0, mm.SinglePiece.layer);
		Assert.False (mm.SinglePiece.GetComponent<Collider> ().isTrigger);
		Assert.Null (mm.SinglePiece.GetComponent<Renderer> ().material.mainTexture);
		Assert.True (mm.GreetingsPanel.activeSelf);

		// Level 1 switches to another target list and another crane position, and it shows no
		// greetings panel.
		Scene (1, 1);
		mm = Get<BB_MissionManager> ("MissionManager");
		Assert.Same (mm.Mission_0_1, mm.Targets);
		Assert.Equal (new Vector3 (30, 0, 0), Host.Find ("Crane").transform.position);
		Assert.False (mm.GreetingsPanel.activeSelf);
	}

	[Fact]
	public void B2_PiecesGrabbedAndLaidInTurnWinTheLevel ()
	{
		// Money starts at 100, so the 600 checked after the win means the test expects this level
		// to award 500. The next level's stars are preset to 4 so that the test can check they are
		// reset to 0.
		PlayerPrefs.SetInt ("money", 100);
		PlayerPrefs.SetInt ("LevelStars0_0_1", 4);
		Scene (1);
		BB_MissionManager mm = Get<BB_MissionManager> ("MissionManager");
		Transform hook = Host.Find ("Hook").transform;
		GameObject first = mm.SinglePiece;
		// The piece waits at y 18, so bringing the hook to 18.5 above it grabs it. The piece then
		// hangs one unit under the hook, which shows as Offset 1.
		Reach (0, 18.5f);
		Assert.Same (hook, first.transform.parent);
		Assert.Equal (hook.position + Vector3.down, first.transform.position);
		Assert.Equal (1, Get<BB_HookPosition> ("Hook").Offset);

		// Lowering over the first target at z 6 releases the piece onto the target's exact
		// position. The piece and the target both turn to layer 13, the next target opens on layer
		// 14, and a new piece replaces the old one.
		Reach (6, 1.6f);
		Assert.Null (first.transform.parent);
		Assert.Equal (mm.Mission_0_0 [0].transform.position, first.transform.position);
		Assert.Equal (13, first.layer);
		Assert.Equal (13, mm.Mission_0_0 [0].layer);
		Assert.False (mm.Mission_0_0 [0].activeSelf);
		Assert.Equal (1, mm.CurrentTarget);
		Assert.Equal (14, mm.Mission_0_0 [1].layer);
		Assert.NotSame (first, mm.SinglePiece);
		Assert.Equal (0, Get<BB_HookPosition> ("Hook").Offset);

		// The remaining targets lie at z 9 and 12, so three pieces in all finish level 0.
		Reach (0, 18.5f);
		Reach (9, 1.6f);
		Reach (0, 18.5f);
		Reach (12, 1.6f);
		Assert.True (mm.WinPanel.activeSelf);
		// Winning stops time and stores 3 stars for this level.
		Assert.Equal (0, Time.timeScale);
		Assert.Equal (3, PlayerPrefs.GetInt ("LevelStars0_0_0"));
		Assert.Equal (600, PlayerPrefs.GetInt ("money"));
		Assert.Equal (0, PlayerPrefs.GetInt ("LevelStars0_0_1"));
	}

	[Fact]
	public void B3_WinNextGoesOnToTheNextLevelOrTheMenu ()
	{
		PlayerPrefs.SetInt ("LevelStars0_0_1", 0);
		Scene (1);
		// Pause sets timeScale to 0 and Start sets it back to 1. ButtonWinNext then moves
		// ChosenLevel on to 1.
		Do ("send MissionManager PausePressed");
		Assert.Equal (0, Time.timeScale);
		Do ("send MissionManager ButtonStartPressed");
		Assert.Equal (1, Time.timeScale);
		Do ("send MissionManager ButtonWinNext", "wait 0.1");
		Assert.Equal (1, PlayerPrefs.GetInt ("ChosenLevel"));
		BB_MissionManager mm = Get<BB_MissionManager> ("MissionManager");
		Assert.Same (mm.Mission_0_1, mm.Targets);
		// RestartLevel reloads the scene, so a new manager instance must replace the old one.
		Do ("send MissionManager RestartLevel", "wait 0.1");
		Assert.NotSame (mm, Get<BB_MissionManager> ("MissionManager"));
		// BridgeLock0_1 is not set yet, so ButtonWinNext from level 1 leads back to scene 0.
		Do ("send MissionManager ButtonWinNext", "wait 0.1");
		Assert.Equal (0, Application.loadedLevel);
		Scene (1);
		Do ("send MissionManager PausePressed", "send MissionManager ButtonBackToMenu", "wait 0.1");
		Assert.Equal (0, Application.loadedLevel);
		// Going back to the menu from pause must restore timeScale to 1.
		Assert.Equal (1, Time.timeScale);

		// With BridgeLock0_1 set, winning level 1, which has two targets at z 6 and 9, makes
		// ButtonWinNext move to the next bridge. There the crane stands at x 60 and Mission_1_0 is
		// used.
		PlayerPrefs.SetInt ("BridgeLock0_1", 1);
		PlayerPrefs.SetInt ("LevelStars0_1_0", 4);
		Scene (1, 1);
		Reach (0, 18.5f);
		Reach (6, 1.6f);
		Reach (0, 18.5f);
		Reach (9, 1.6f);
		Assert.Equal (0, PlayerPrefs.GetInt ("LevelStars0_1_0"));
		Do ("send MissionManager ButtonWinNext", "wait 0.1");
		Assert.Equal (1, PlayerPrefs.GetInt ("ChosenBridge"));
		mm = Get<BB_MissionManager> ("MissionManager");
		Assert.Same (mm.Mission_1_0, mm.Targets);
		Assert.Equal (new Vector3 (60, 0, 0), Host.Find ("Crane").transform.position);
		Reach (0, 18.5f);
		Reach (6, 1.6f);
		Assert.Equal (1, mm.CurrentTarget);
		Assert.Equal (13, mm.Mission_1_0 [0].layer);
	}

	[Fact]
	public void B4_TowerCraneAxesAndTheLiftOverPlacedPieces ()
	{
		Scene (3);
		Transform crane = Host.Find ("TowerCrane").transform, hook = Host.Find ("Hook").transform;
		BB_TowerCraneControls tc = crane.GetComponent<BB_TowerCraneControls> ();
		// The InRange windows allow for stepping by whole frames over a fixed wait.
		Do ("axis Moving 1", "wait 4", "axis Moving 0");
		Assert.InRange (crane.position.z, 416, 416.2f);
		Do ("axis Moving -1", "wait 4", "axis Moving 0");
		Assert.InRange (crane.position.z, 384.8f, 385);
		Do ("axis Horizontal2 1", "wait 1", "axis Horizontal2 0");
		Assert.Equal (40, tc.TowerBase.transform.eulerAngles.y, 1);
		Do ("axis Horizontal2 -1", "wait 1", "axis Horizontal2 0", "axis Vertical2 1", "wait 2", "axis Vertical2 0");
		Assert.InRange (tc.HookBaseLimit, 9.28f, 9.3f);
		Assert.InRange (hook.position.x, 6.9f, 7.2f);
		Do ("axis Vertical2 -1", "wait 2", "axis Vertical2 0");
		Assert.InRange (hook.position.x, -4.2f, -3.6f);
		Do ("axis VerticalHookPosition 1", "wait 2");
		Assert.Equal (41, hook.position.y, 3);
		Do ("axis VerticalHookPosition -1", "wait 3", "axis VerticalHookPosition 0");
		Assert.Equal (13, hook.position.y, 3);

		// An active piece on layer 13 below the hook holds the hook about one unit higher, near
		// 14. Away from that piece, the hook goes down to 13.
		GameObject placed = Host.Find ("Bridge0_0_2");
		placed.SetActive (true);
		placed.layer = 13;
		Do ("move TowerCrane 0 45 403", "move Hook 0 13 403", "wait 0.5");
		Assert.InRange (hook.position.y, 13.9f, 14.1f);
		Do ("move TowerCrane 0 45 395", "move Hook 0 13 395", "wait 0.5");
		Assert.Equal (13, hook.position.y, 3);
	}

	[Fact]
	public void B5_DerekCraneAxesWithinItsLimits ()
	{
		Scene (3, 4);
		BB_DerekCraneControls dc = Get<BB_DerekCraneControls> ("DerekCrane");
		Transform crane = dc.transform, hook = dc.Hook.transform;
		Material right = Get<MeshRenderer> ("TrackRight").material, left = Get<MeshRenderer> ("TrackLeft").material;
		// The two track textures must scroll in opposite directions by equal amounts. The crane's
		// x position stays between -10 and -6.
		Do ("axis Moving 1", "wait 5", "axis Moving 0");
		Assert.InRange (crane.position.x, -10.02f, -10);
		Assert.Equal (5, left.mainTextureOffset.y, 2);
		Assert.Equal (-5, right.mainTextureOffset.y, 2);
		Do ("axis Moving -1", "wait 5", "axis Moving 0");
		Assert.InRange (crane.position.x, -6, -5.98f);
		Do ("axis VerticalHookPosition 1", "wait 2");
		Assert.Equal (24.6f, hook.position.y, 3);
		Do ("axis VerticalHookPosition -1", "wait 2", "axis VerticalHookPosition 0");
		Assert.Equal (10, hook.position.y);
	}

	[Fact]
	public void B6_CarCraneArmBaseAndHookWithinTheirLimits ()
	{
		Scene (1);
		Transform arm = Host.Find ("Arm").transform, tip = Host.Find ("ArmTip").transform, hook = Host.Find ("Hook").transform;
		BB_HookPosition bbh = Get<BB_HookPosition> ("Hook");
		Do ("axis Horizontal2 1", "wait 1", "axis Horizontal2 0");
		Assert.Equal (20, Host.Find ("CraneBase").transform.eulerAngles.y, 1);
		Do ("axis Horizontal2 -1", "wait 1", "axis Horizontal2 0", "axis Vertical2 -1", "wait 5", "axis Vertical2 0");
		// The tip's height above 2 is checked against 25·sin(angle), which bounds the arm between
		// about 80° and 5°, with a margin of 0.4°.
		Assert.InRange (tip.position.y - 2, 25 * Mathf.Sin (79.6f * Mathf.Deg2Rad), 25 * Mathf.Sin (80.4f * Mathf.Deg2Rad));
		Do ("axis Vertical2 1", "wait 5", "axis Vertical2 0");
		Assert.InRange (tip.position.y - 2, 25 * Mathf.Sin (4.6f * Mathf.Deg2Rad), 25 * Mathf.Sin (5.4f * Mathf.Deg2Rad));
		Do ("axis VerticalHookPosition 1", "wait 1");
		// The hook distance is clamped to the range 2..35.
		Assert.Equal (2, bbh.Distance);
		Assert.Equal (tip.position - new Vector3 (0, 2, 0), hook.position);
		Do ("axis VerticalHookPosition -1", "wait 8", "axis VerticalHookPosition 0");
		Assert.Equal (35, bbh.Distance);

		// As in B4, a placed piece under the target spot stops the hook near y 0. Beside it, the
		// hook reaches -1.
		GameObject placed = Host.Find ("Bridge0_0_2");
		placed.SetActive (true);
		placed.layer = 13;
		Reach (12, -1);
		Assert.InRange (hook.position.y, -0.2f, 0.2f);
		Reach (6, -1);
		Assert.Equal (-1, hook.position.y, 1);
	}

	[Fact]
	public void B7_RopesStretchToTheirHooks ()
	{
		Scene (1);
		Transform tros = Host.Find ("Tros").transform;
		// The rope's z scale is expected to be 0.25 times the vertical gap between the rope and
		// the hook.
		Assert.Equal (0.25f * (tros.position.y - Host.Find ("Hook").transform.position.y), tros.localScale.z, 4);
		Scene (3, 4);
		Transform derek = Host.Find ("DerekTros").transform;
		Do ("axis VerticalHookPosition -1", "wait 0.5");
		// The derek rope keeps a fixed x and z scale of 7.18, and its y scale follows the gap
		// times 10.1.
		Assert.Equal (new Vector3 (7.18f, 10.1f * (derek.position.y - Host.Find ("DerekHook").transform.position.y), 7.18f), derek.localScale);
	}

	[Fact]
	public void B8_BuiltPartsCablesCameraAndHelpers ()
	{
		PlayerPrefs.SetInt ("LevelStars0_0_0", 3);
		PlayerPrefs.SetInt ("LevelStars0_0_1", 0);
		PlayerPrefs.SetInt ("LevelStars0_1_0", 3);
		PlayerPrefs.SetInt ("ChosenLevel", 1);
		Host.Load (1);
		// Parts appear in steps: after 0.1 only the first part shows, and 0.05 later the next
		// parts and Cable0 are active.
		Do ("wait 0.1");
		Assert.True (Host.Find ("Part0_0_0").activeSelf);
		Assert.False (Host.Find ("Cable0").activeSelf);
		Do ("wait 0.05");
		Assert.True (Host.Find ("Part0_0_1").activeSelf);
		Assert.True (Host.Find ("Part0_1_0").activeSelf);
		Assert.True (Host.Find ("Cable0").activeSelf);
		Assert.False (Host.Find ("Cable1").activeSelf);
		PlayerPrefs.SetInt ("LevelStars0_0_1", 3);
		PlayerPrefs.SetInt ("LevelStars0_1_0", 0);
		// With the stored stars swapped, the parts linked to those entries stay hidden.
		Scene (1);
		Assert.False (Host.Find ("Part0_0_1").activeSelf);
		Assert.False (Host.Find ("Part0_1_0").activeSelf);

		Transform cam = Camera.main.transform;
		// One press moves the camera under CameraMount1 at (20, 10, 0). Two more presses cycle it
		// back to CameraMount0.
		Do ("send CameraSwitcher Button_Camera");
		Assert.Same (Host.Find ("CameraMount1").transform, cam.parent);
		Assert.Equal (new Vector3 (20, 10, 0), cam.position);
		Do ("send CameraSwitcher Button_Camera", "send CameraSwitcher Button_Camera");
		Assert.Same (Host.Find ("CameraMount0").transform, cam.parent);

		Assert.Equal (new Vector3 (0, -1, 0), Host.Find ("Water(Clone)").transform.position);
		Assert.Equal (new [] { new Vector3 (-1, 0, -2), new Vector3 (1, 1, 0), new Vector3 (0, 2, 3) }, Get<MeshFilter> ("Sign").mesh.vertices);
		BoxCollider fitted = Get<BoxCollider> ("Detail");
		Assert.Equal (new Vector3 (2, 0.5f, 4), fitted.size);
		Assert.Equal (new Vector3 (0, 0.25f, 3), fitted.center);
		Assert.Null (Get<BoxCollider> ("DetailEnd"));
		Assert.False (Get<FitCollider> ("FitCollider").isStart);
	}

	[Fact]
	public void B1_B2_WinterPiecesSpawnAboveTheCraneAndWinWithItsKeys ()
	{
		Scene (2);
		BB_MissionManager_Winter mm = Get<BB_MissionManager_Winter> ("MissionManager");
		Transform hook = Host.Find ("Hook").transform;
		// Near is used here and not exact equality, since winter pieces are compared after motion.
		Near (new Vector3 (0, 16.5f, 0), mm.SinglePiece.transform.position);
		Reach (0, 17.5f);
		Near (hook.position + Vector3.down, mm.SinglePiece.transform.position);
		Assert.Equal (1, Get<BB_HookPosition> ("Hook").Offset, 3);
		Reach (6, 1.6f);
		Assert.Equal (1, mm.CurrentTarget);
		// Each new winter piece spawns one unit higher than the last, at y 17.5 instead of 16.5.
		Near (new Vector3 (0, 17.5f, 0), mm.SinglePiece.transform.position);
		Reach (0, 19);
		Reach (10, 1.6f);
		Assert.Equal (3, PlayerPrefs.GetInt ("LevelStars1_0_0"));
		Assert.True (mm.WinPanel.activeSelf);
		Do ("send MissionManager ButtonWinNext", "wait 0.1");
		Assert.Equal (0, Application.loadedLevel);
	}

	[Fact]
	public void B1_B2_IslandsPiecesComeOnTheBargeAndTheDerekLevelMovesIt ()
	{
		Scene (3);
		BB_MissionManager_Islands mm = Get<BB_MissionManager_Islands> ("MissionManager");
		Transform barge = Host.Find ("Barge").transform;
		Assert.Same (barge, mm.SinglePiece.transform.parent);
		Near (new Vector3 (6, 13.5f, 400), mm.SinglePiece.transform.position);
		Assert.False (mm.DerekLevel);
		// Moving the hook onto the piece on the barge and then over the target lays the piece with
		// no axis input.
		Do ("move Hook 6 14 400", "wait 0.1", "move Hook 0 15 395", "wait 0.1");
		Assert.Equal (1, mm.CurrentTarget);
		Assert.Same (Host.Find ("Hook").transform, Host.Find ("HookCameraMount").transform.parent);
		Assert.Equal (0, Get<BB_TowerCraneControls> ("TowerCrane").Offset);

		Scene (3, 4);
		mm = Get<BB_MissionManager_Islands> ("MissionManager");
		Assert.True (mm.DerekLevel);
		Assert.False (Host.Find ("TowerCrane").activeSelf);
		Assert.True (Host.Find ("DerekCameraButton").activeSelf);
		Assert.Equal (new Vector2 (-1000, -1000), ((RectTransform)Host.Find ("TowerJoystick").transform).anchoredPosition);
		Assert.Same (Host.Find ("CameraDerekDefault").transform, Camera.main.transform.parent);
		Assert.Equal (-6, mm.BB_DCC.x_limit_Max);
		Assert.Equal (-10, mm.BB_DCC.x_limit_Min);
		// Dipping and raising the hook at the start must not advance CurrentTarget. The advance
		// comes only after the crane has driven along Moving.
		Do ("axis VerticalHookPosition -1", "wait 0.85", "axis VerticalHookPosition 1", "wait 0.7", "axis VerticalHookPosition 0");
		Assert.Equal (0, mm.CurrentTarget);
		Do ("axis Moving 1", "wait 4.2", "axis Moving 0");
		Assert.Equal (1, mm.CurrentTarget);
		// After the first target, the barge moves and the minimum x limit widens from -10 to -14.
		Near (new Vector3 (-15, 10, 393), Host.Find ("Barge").transform.position);
		Assert.Equal (-14, mm.BB_DCC.x_limit_Min);
		Do ("axis Moving 1", "wait 4.2", "axis Moving 0", "axis VerticalHookPosition -1", "wait 0.7");
		Do ("axis VerticalHookPosition 1", "wait 0.7", "axis VerticalHookPosition 0");
		Assert.Equal (3, PlayerPrefs.GetInt ("LevelStars2_0_4"));
		Assert.True (mm.WinPanel.activeSelf);
	}
}
