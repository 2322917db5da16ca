/*
 * Two fixtures cover the towers game: TowersMenuTests runs the menu scene and TowersGameTests
 * starts in scene 1. The menu facts check progress stored per difficulty, level gating, the
 * cross-promo, session log lines and small helpers. The game facts check stage set-up per
 * difficulty, placing loads on ghost pieces by moving TopHookPos, wall-hit penalties, winning and
 * stars, ads, pause, crane limits and ropes. wallsListD and cellsListD hold the pieces still to be
 * placed, and the first one is the active ghost, so helpers such as Place always take element 0
 * and the lists shrink as pieces land.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TowersMenuTests : Play
{
	public TowersMenuTests () : base ("towers") { }

	/// <summary>
	/// Unlike the port helper, this returns the Sprite itself; callers read its name.
	/// </summary>
	static Sprite Sprite (string button, string child = null)
	{
		Transform t = Host.Find (button).transform;
		return (child == null ? t : t.FindChild (child)).GetComponent<Image> ().sprite;
	}

	[Fact]
	public void K1_MenuMarksLevelsFromSavedProgress ()
	{
		// Star keys are lvl, then the level, then the difficulty: lvl01 is level 0 at difficulty 1
		// and lvl11 is level 1 at difficulty 1. LevelEnded1 1 means level 1 at difficulty 1 is
		// finished, so level 2 is open and level 3 is locked.
		Do ("pref money 700", "pref LevelEnded1 1", "pref lvl01 3", "pref lvl11 2", "wait 0.1");
		// The difficulty is set before the panel is activated and loaded, so the panel is built
		// for it.
		Do ("send Menu SetDiff 1", "send LevelsPanel SetActive 1", "send Menu Load", "wait 0.1");
		Assert.Equal (1, PlayerPrefs.GetInt ("Diff"));
		Assert.Equal ("Hard", Get<Text> ("Difficulty").text);
		Assert.Equal ("700", Get<Text> ("Money").text);
		Assert.Equal ("Star3", Sprite ("Level0", "Image").name);
		Assert.Equal ("Star2", Sprite ("Level1", "Image").name);
		Assert.Equal ("Star0", Sprite ("Level2", "Image").name);
		Assert.Equal ("Open", Sprite ("Level2").name);
		Assert.Equal ("Locked", Sprite ("Level3").name);
		Assert.False (Host.Find ("Level3").transform.FindChild ("Image").GetComponent<Image> ().enabled);
		Assert.False (Host.Find ("Level4").transform.FindChild ("Text").gameObject.activeSelf);

		// At difficulty 0 nothing is finished, so only level 0 is open and it has no stars.
		Do ("send Menu SetDiff 0", "send LevelsPanel SetActive 0", "send LevelsPanel SetActive 1", "send Menu Load");
		Assert.Equal ("Simple", Get<Text> ("Difficulty").text);
		Assert.Equal ("Star0", Sprite ("Level0", "Image").name);
		Assert.Equal ("Locked", Sprite ("Level1").name);
	}

	[Fact]
	public void K2_MenuStartsOnlyUpToOnePastTheLastFinished ()
	{
		// Level 1 is refused because nothing is finished; level 0 loads scene 1, stores
		// ChosenLevel 0 and logs a start event that carries the difficulty.
		Do ("wait 0.1", "send Menu Load", "send Menu LoadLevel 1", "wait 0.1");
		Assert.Equal (0, Application.loadedLevel);
		Do ("send Menu LoadLevel 0", "wait 0.1");
		Assert.Equal (1, Application.loadedLevel);
		Assert.Equal (0, PlayerPrefs.GetInt ("ChosenLevel"));
		Assert.True (Logged ("Flurry LogEvent towers StartLvl_0 {StartLvl_0=Diff0}"));
	}

	[Fact]
	public void K9_CrosspromoShowsOnceAndGoes ()
	{
		// The cross-promo exists before 1 s and is gone by 1.1 s, after both of its ad callbacks
		// are logged.
		Do ("wait 0.9");
		Assert.NotNull (GameObject.Find ("Crosspromo"));
		Do ("wait 0.2");
		Assert.True (Logged ("HZInterstitialAd failed crosspromo"));
		Assert.True (Logged ("HZInterstitialAd available crosspromo"));
		Assert.Null (GameObject.Find ("Crosspromo"));
	}

	[Fact]
	public void K13_SessionKeysFollowTheAppTypeAndTheTimedEventOnlyInGame ()
	{
		Assert.True (Logged ("Flurry StartSession ios=IOS-FREE-KEY android=GOOGLE-PLAY-KEY"));
		Assert.True (Logged ("FlurryPrefix: towers "));
		// The object is created inactive so that appType is set before its start runs; its session
		// line then carries empty keys.
		GameObject g = new GameObject ("Full");
		g.SetActive (false);
		g.AddComponent<LANRIDORFlurry> ().appType = AppType.Amazon_iOsFull;
		g.SetActive (true);
		Assert.True (Logged ("Flurry StartSession ios= android="));
		// The timed event is not begun in the menu; it begins only once the game scene loads.
		Do ("wait 0.1");
		Assert.False (Logged ("Flurry BeginLogEvent timed-event"));
		Do ("send Menu LoadLevel 0", "wait 0.1");
		Assert.True (Logged ("Flurry BeginLogEvent timed-event"));
	}

	[Fact]
	public void K14_MenuHelpers ()
	{
		// Back is hidden at first, and opening the levels panel shows Home.
		Do ("wait 0.1");
		Assert.False (Host.Find ("BackButton").activeSelf);
		Do ("send LevelsPanel SetActive 1", "wait 0.1");
		Assert.True (Host.Find ("HomeButton").activeSelf);

		Assert.Equal (750, Host.Find ("BackButton").transform.position.x, 2);
		// After resizing to 1600 by 900, the U key triggers a re-layout, and Back's x becomes
		// 1066.67, two thirds of 1600.
		Host.SetScreen (1600, 900);
		Do ("key U", "wait 0.05");
		Assert.Equal (1066.67f, Host.Find ("BackButton").transform.position.x, 1);

		Camera cam = Get<Camera> ("MenuCamera");
		// Pinching the fingers from 200 to 160 pixels apart widens the field of view to 70.
		Do ("touch 400 400 600 400", "wait 0.05", "touch 420 400 580 400");
		Host.Frame ();
		Assert.Equal (70, cam.fieldOfView);
		// Spreading them to 400 apart narrows it to 30.
		Do ("touch 300 400 700 400");
		Host.Frame ();
		Assert.Equal (30, cam.fieldOfView);

		Do ("send YouTube OpenUrlYouTube");
		Assert.Contains (Host.lines, l => l.StartsWith ("OpenURL https://www.youtube.com/channel/"));
	}
}

public class TowersGameTests : Play
{
	/// <summary>
	/// The second base argument starts this fixture in scene 1, the game.
	/// </summary>
	public TowersGameTests () : base ("towers", 1) { }

	static LevelGenerator LG { get { return Get<LevelGenerator> ("LevelGenerator"); } }
	static int Score { get { return GameManager.Instance.playerInfo.Score; } }

	/// <summary>
	/// Stage and difficulty are written before the first wait, so level set-up reads them; the wait
	/// lets that set-up run.
	/// </summary>
	static void Start (int stage, int diff)
	{
		PlayerPrefs.SetInt ("ChosenLevel", stage);
		PlayerPrefs.SetInt ("Diff", diff);
		Do ("wait 0.1");
	}

	/// The carrier moved so that its load stands at the piece, shifted along x.
	static void Carry (GameObject piece, float dx = 0)
	{
		Vector3 p = piece.transform.position;
		// TopHookPos carries the load; it is placed 2.5 above the piece and shifted by dx along x,
		// so the load meets the ghost.
		Host.Find ("TopHookPos").transform.position = new Vector3 (p.x + dx, p.y + 2.5f, p.z);
		// A short wait is enough for the placement check; K4 shows that a shift of 0.6 misses and
		// 0.3 hits.
		Do ("wait 0.05");
	}

	static void Place (GameObject piece)
	{
		// The extra half second lets the placed piece seat before the next ghost is used.
		Carry (piece);
		Do ("wait 0.5");
	}

	static void FinishStage ()
	{
		// Stage 0 has two walls and two cells, and the walls are placed before the cells.
		for (int i = 0; i < 4; i++)
			Place (LG.wallsListD.Count > 0 ? LG.wallsListD [0] : LG.cellsListD [0]);
	}

	[Fact]
	public void K3_TowerStageStartsFromDifficulty ()
	{
		// Difficulty 0 starts at 5000, difficulty 1 at 2500 and difficulty 2 at 0. Stage 0 uses
		// the tower crane.
		PlayerPrefs.SetInt ("BestScore0", 4321);
		Start (0, 0);
		Assert.Equal (5000, Score);
		Assert.Equal ("4321", Get<Text> ("BestScore").text);
		Assert.True (Host.Find ("TowerCrane").activeSelf);
		Assert.False (Host.Find ("MobileCrane").activeSelf);
		Assert.True (Host.Find ("TowerCraneScreen").activeSelf);
		Assert.Equal (2, LG.wallsListD.Count);
		Assert.Equal (2, LG.cellsListD.Count);
		// The ghost is the first wall: it is shown with the Alpha material, has no collider, and
		// shares its mesh with the carried load.
		GameObject ghost = LG.wallsListD [0];
		Assert.True (ghost.activeSelf);
		Assert.False (LG.wallsListD [1].activeSelf);
		Assert.Equal ("Alpha", ghost.GetComponent<MeshRenderer> ().material.name);
		Assert.False (ghost.GetComponent<BoxCollider> ().enabled);
		Assert.Same (ghost.GetComponent<MeshFilter> ().mesh, LG.transportObj.mesh.mesh);
		Assert.Equal ("You've got the investment package: 5000. You should build 1 stage of the greatest skyscraper in history", LG.StartText.text);
		Assert.Equal (0, Host.Find ("Scaffold").transform.position.y);
		Do ("send GameManager Tutor");
		Assert.True (Host.Find ("Tutor1").activeSelf);
		// Restarting twelve times must still leave two distinct ghost pieces.
		for (int i = 0; i < 12; i++) {
			Do ("send GameManager RestartLevel", "wait 0.1");
			Assert.Equal (2, LG.wallsListD.Distinct ().Count ());
		}
	}

	[Fact]
	public void K3_LaterStagesUseTheMobileCraneAndLiftTheScaffold ()
	{
		// Stage 2 uses the mobile crane at CranePos0, and its walls come from Walls2.
		Start (2, 1);
		Assert.Equal (2500, Score);
		Assert.False (Host.Find ("TowerCrane").activeSelf);
		Assert.Equal (Host.Find ("CranePos0").transform.position, Host.Find ("MobileCrane").transform.position);
		Assert.True (Host.Find ("CraneHook").activeInHierarchy);
		Assert.True (Host.Find ("MobileCraneScreen").activeSelf);
		Assert.Equal (2, LG.wallsListD.Count);
		Assert.True (LG.wallsListD.All (w => w.transform.parent.name == "Walls2"));
		Do ("send GameManager Tutor");
		Assert.True (Host.Find ("Tutor2").activeSelf);

		// The host is reset and the scene registered again, so a second stage can be set up inside
		// the same test.
		Host.Reset ();
		Scenes.Register ("towers");
		Host.Load (1);
		// Stage 1 raises the scaffold to 20.
		Start (1, 2);
		Assert.Equal (0, Score);
		Assert.Equal (20, Host.Find ("Scaffold").transform.position.y);
	}

	[Fact]
	public void K4_LoadOnTheGhostScoresAndThePiecesFollow ()
	{
		Start (0, 1);
		GameObject first = LG.wallsListD [0];
		Vector3 slot = first.transform.position;
		// Shifted 0.6, the load does not match the ghost and the score stays 2500.
		Carry (first, 0.6f);
		Assert.Equal (2500, Score);
		// Shifted 0.3 it matches: at difficulty 1 a piece adds 1000, and the carrier is hidden
		// while the piece moves.
		Carry (first, 0.3f);
		Assert.Equal (3500, Score);
		Assert.Equal ("+1000", GameObject.Find ("ScoreTextMesh(Clone)").GetComponent<TextMesh> ().text);
		Assert.False (Host.Find ("TopHookPos").activeSelf);
		// The placed piece slides into its slot: 0.05 to 0.29 away after 0.5 s, and within 0.05
		// after 3 s, where it turns to Brick and the next ghost takes its place.
		Do ("wait 0.5");
		float gap = (first.transform.position - slot).magnitude;
		Assert.InRange (gap, 0.05f, 0.29f);
		Do ("wait 3");
		Assert.InRange ((first.transform.position - slot).magnitude, 0, 0.05f);
		Assert.Equal ("Brick", first.GetComponent<MeshRenderer> ().material.name);
		Assert.NotSame (first, LG.wallsListD [0]);
		Assert.True (Host.Find ("TopHookPos").activeSelf);

		// After the last wall the load switches to CellLoad with CellMesh. The glass button
		// appears only after the last cell, at 3500 plus three pieces of 1000, which is 6500.
		Place (LG.wallsListD [0]);
		Assert.False (Host.Find ("WallLoad").activeSelf);
		Assert.Same (Get<TransportObj> ("CellLoad"), LG.transportObj);
		Assert.Equal ("CellMesh", LG.transportObj.mesh.mesh.name);
		Place (LG.cellsListD [0]);
		Assert.False (LG.GlassButton.activeSelf);
		Place (LG.cellsListD [0]);
		Assert.True (LG.GlassButton.activeSelf);
		Assert.Equal (6500, Score);
	}

	[Fact]
	public void K4_ALoadTiltedAcrossZeroIsPlacedAndSeated ()
	{
		Start (0, 0);
		GameObject first = LG.wallsListD [0];
		// A -2 degree tilt reads as 358, across zero, and must still count as aligned. At
		// difficulty 0 a piece adds 500, so the score becomes 5500.
		LG.transportObj.transform.rotation = Quaternion.Euler (0, 0, -2);
		Carry (first);
		Assert.Equal (5500, Score);
		Do ("wait 5");
		Assert.NotSame (first, LG.wallsListD [0]);
	}

	[Fact]
	public void K5_GlassButtonWinsWithStarsAndKeys ()
	{
		// The four pieces give 5000 plus 4 × 500, which is 7000.
		Start (0, 0);
		FinishStage ();
		Assert.Equal (7000, Score);
		// SetGlass moves the camera to CameraPos0. The ceiling shows after about 1 s, the glass 2
		// s later, and the win screen 2 s after that, with time stopped.
		Do ("send LevelGenerator SetGlass");
		Assert.Equal (Host.Find ("CameraPos0").transform.position, Camera.main.transform.position);
		Do ("wait 1.05");
		Assert.True (Host.Find ("Ceiling0").activeSelf);
		Assert.False (Host.Find ("Glass0").activeSelf);
		Do ("wait 2");
		Assert.True (Host.Find ("Glass0").activeSelf);
		Do ("wait 2");
		Assert.True (Host.Find ("ScreenWin").activeSelf);
		Assert.Equal (0, Time.timeScale);
		Assert.Equal (3, PlayerPrefs.GetInt ("lvl00"));
		Assert.Equal (7000, PlayerPrefs.GetInt ("BestScore0"));
		Assert.Equal (0, PlayerPrefs.GetInt ("LevelEnded0", -1));
		// Next stores ChosenLevel 1 and builds stage 1.
		Do ("send GameManager ButtonWinNext", "wait 0.1");
		Assert.Equal (1, PlayerPrefs.GetInt ("ChosenLevel"));
		Assert.Equal (1, LG.CurrentLvl);
	}

	[Fact]
	public void K5_AStageWithNoFloorPiecesGoesFromTheLastWallToTheGlassButton ()
	{
		// The cells of stage 2 are removed before Start. DestroyImmediate is used because Destroy
		// would leave them in place until the end of the frame, and set-up would still count them.
		Transform cells = LG.MissionObjCell [2];
		while (cells.childCount > 0)
			Object.DestroyImmediate (cells.GetChild (0).gameObject);
		Start (2, 0);
		Assert.Empty (LG.cellsListD);
		Place (LG.wallsListD [0]);
		Place (LG.wallsListD [0]);
		Assert.True (LG.GlassButton.activeSelf);
	}

	[Fact]
	public void K5_StarsFollowTheScoreAndNextWrapsAfterTheLastStage ()
	{
		// With stored stars 3 and a best score of 9000, a win at 5000 lowers neither value, and it
		// marks LevelEnded0 as 4.
		PlayerPrefs.SetInt ("lvl40", 3);
		PlayerPrefs.SetInt ("BestScore4", 9000);
		Start (4, 0);
		GameManager.Instance.Win ();
		Assert.Equal (3, PlayerPrefs.GetInt ("lvl40"));
		Assert.Equal (9000, PlayerPrefs.GetInt ("BestScore4"));
		Assert.Equal (4, PlayerPrefs.GetInt ("LevelEnded0"));
		// A score of 4000 earns 2 stars and 3000 earns 1; a smaller result never replaces a larger
		// stored one.
		GameManager.Instance.playerInfo.Score = 4000;
		GameManager.Instance.Win ();
		Assert.Equal (3, PlayerPrefs.GetInt ("lvl40"));
		PlayerPrefs.SetInt ("lvl40", 1);
		GameManager.Instance.Win ();
		Assert.Equal (2, PlayerPrefs.GetInt ("lvl40"));
		GameManager.Instance.playerInfo.Score = 3000;
		GameManager.Instance.Win ();
		Assert.Equal (2, PlayerPrefs.GetInt ("lvl40"));
		PlayerPrefs.SetInt ("lvl40", 0);
		GameManager.Instance.Win ();
		Assert.Equal (1, PlayerPrefs.GetInt ("lvl40"));
		// Next after stage 4 wraps around to stage 0.
		Do ("send GameManager ButtonWinNext", "wait 0.1");
		Assert.Equal (0, PlayerPrefs.GetInt ("ChosenLevel"));
		Assert.Equal (0, LG.CurrentLvl);
		// Winning stage 0 afterwards leaves LevelEnded0 at 4 rather than lowering it.
		GameManager.Instance.Win ();
		Assert.Equal (4, PlayerPrefs.GetInt ("LevelEnded0"));
	}

	/// The load brought beside the wall, then nudged 0.0625 into it within one step.
	static void Hit (GameObject wall)
	{
		Vector3 p = wall.transform.position;
		Transform top = Host.Find ("TopHookPos").transform;
		// The load starts 0.32 in front of the wall along -z and is then moved 0.0625 into it
		// within a single 0.05 s wait.
		top.position = new Vector3 (p.x, 4, p.z - 0.32f);
		Do ("wait 0.1");
		top.position = new Vector3 (p.x, 4, p.z - 0.32f + 0.0625f);
		Do ("wait 0.05");
	}

	[Fact]
	public void K6_WallHitsCostBySpeedWithGraceAndTheGrabCostsOnce ()
	{
		Start (0, 0);
		TransportObj load = LG.transportObj;
		Hit (LG.wallsListA [0]);
		Assert.Equal (3.125f, load.force, 2);
		// At force 3.125 the penalty is (int)(3.125 × 700) = 2187.
		int penalty = (int)(load.force * 700);
		Assert.Equal (5000 - penalty, Score);
		Assert.Equal ("-" + penalty, GameObject.Find ("ScoreTextMesh(Clone)").GetComponent<TextMesh> ().text);
		Assert.True (load.Crush);
		// While Crush is set, a second hit costs nothing; after 2 s it clears and the next hit
		// costs 2187 again.
		Hit (LG.wallsListA [0]);
		Assert.Equal (5000 - penalty, Score);
		Do ("wait 2");
		Assert.False (load.Crush);
		Hit (LG.wallsListA [0]);
		Assert.Equal (5000 - 2 * penalty, Score);

		Transform hook = Host.Find ("TowerHook").transform;
		// Putting the carrier on the tower hook parents it to the hook and costs 200.
		Do ("move TopHookPos " + Str (hook.position), "wait 0.1");
		Assert.Same (hook, Host.Find ("TopHookPos").transform.parent);
		Assert.Equal (5000 - 2 * penalty - 200, Score);
		// Taking the load away and hooking it again costs nothing more, so the hook charge is
		// applied once.
		Do ("move TopHookPos 0 10 -10", "wait 0.1", "move TopHookPos " + Str (hook.position), "wait 0.1");
		Assert.Equal (5000 - 2 * penalty - 200, Score);
	}

	/// <summary>
	/// The vector is written as three space-separated numbers for the move command.
	/// </summary>
	static string Str (Vector3 v) { return v.x + " " + v.y + " " + v.z; }

	[Fact]
	public void K7_ScoreBelowZeroShowsAdsAndTheRewardContinues ()
	{
		Start (0, 1);
		Vector3 p = LG.wallsListA [0].transform.position;
		// At difficulty 1 the score starts at 2500. Moving the load 2 units into the wall in 0.1 s
		// costs more than that, so the score drops below zero: time stops, the ads screen opens
		// and the score text is flagged.
		Do ("move TopHookPos " + Str (new Vector3 (p.x, 4, p.z - 2)), "wait 0.1", "move TopHookPos " + Str (new Vector3 (p.x, 4, p.z)), "wait 0.1");
		Assert.Equal (0, Time.timeScale);
		Assert.True (Host.Find ("ScreenAds").activeSelf);
		Assert.True (Get<ScoreText> ("Score").los);

		// The reward shows Loading..., and after 2 s it restores play with a score of 300 and
		// resets its text.
		Do ("send RewardButton ShowRewardedVideo");
		Assert.Equal ("Loading...", Get<Text> ("RewardText").text);
		Do ("wait 2");
		Assert.True (Logged ("HZIncentivizedAd show default"));
		Assert.Equal (300, Score);
		Assert.Equal (1, Time.timeScale);
		Assert.False (Host.Find ("ScreenAds").activeSelf);
		Assert.True (Host.Find ("ScreenGame").activeSelf);
		Assert.False (Get<ScoreText> ("Score").los);
		Assert.Equal ("Earn 500 gold", Get<Text> ("RewardText").text);
		Assert.Null (GameObject.Find ("RewardedVideo(Clone)"));

		// A second fast hit right away costs nothing, but one after a 10 s wait lowers the score
		// again.
		Do ("move TopHookPos " + Str (new Vector3 (p.x, 4, p.z - 2)), "wait 0.1", "move TopHookPos " + Str (new Vector3 (p.x, 4, p.z)), "wait 0.1");
		Assert.Equal (300, Score);
		Do ("move TopHookPos " + Str (new Vector3 (p.x, 4, p.z - 2)), "wait 10", "move TopHookPos " + Str (new Vector3 (p.x, 4, p.z)), "wait 0.1");
		Assert.True (Score < 300);
	}

	[Fact]
	public void K8_PauseRestartMenuAndBackButtons ()
	{
		Start (0, 0);
		int shown = Host.lines.Count (l => l == "HZInterstitialAd show default");
		// Two pause presses show no ad.
		Do ("send GameManager PausePressed", "send GameManager PausePressed");
		Assert.Equal (shown, Host.lines.Count (l => l == "HZInterstitialAd show default"));
		// The third press shows one ad, leaves the PauseAds pref at 0 and the game paused.
		Do ("send GameManager PausePressed");
		Assert.Equal (shown + 1, Host.lines.Count (l => l == "HZInterstitialAd show default"));
		Assert.Equal (0, PlayerPrefs.GetInt ("PauseAds"));
		Assert.Equal (GameManager.GameState.Pause, GameManager.Instance.gameState);
		Assert.Equal (0, Time.timeScale);
		Do ("send GameManager ButtonStartPressed");
		Assert.Equal (GameManager.GameState.Play, GameManager.Instance.gameState);
		Assert.Equal (1, Time.timeScale);

		GameManager first = GameManager.Instance;
		// Restarting from pause builds a new GameManager and restores time scale 1.
		Do ("send GameManager PausePressed", "send GameManager RestartLevel", "wait 0.1");
		Assert.NotSame (first, GameManager.Instance);
		Assert.Equal (1, Time.timeScale);
		// Leaving for the menu loads scene 0 and writes param_level 1.
		Do ("send GameManager LoadMenulLevel", "wait 0.1");
		Assert.Equal (0, Application.loadedLevel);
		Assert.Equal (1, PlayerPrefs.GetInt ("param_level"));
	}

	[Fact]
	public void K9_InterstitialShowsAfterLoadtimeAndEveryUpdatetime ()
	{
		// Ads are started during set-up. The first ad shows within a second, without stopping time
		// or muting sound.
		Start (0, 0);
		Assert.True (Logged ("HeyzapAds.start YOUR_HEYZAP_PUBLISHER_ID 1"));
		Assert.True (Logged ("HZInterstitialAd available default"));
		Do ("wait 1");
		Assert.Equal (1, Host.lines.Count (l => l == "HZInterstitialAd show default"));
		Assert.Equal (1, Time.timeScale);
		Assert.Equal (1, AudioListener.volume);
		// A second ad shows after 120 s although the game is paused, so the interval keeps
		// counting while time is stopped.
		Do ("send GameManager PausePressed", "wait 120");
		Assert.Equal (2, Host.lines.Count (l => l == "HZInterstitialAd show default"));
		Assert.Equal (0, Time.timeScale);
	}

	[Fact]
	public void K10_TowerCraneButtonsMoveWithinLimits ()
	{
		Start (0, 0);
		TowerCraneControl tc = Get<TowerCraneControl> ("TowerCrane");
		// Moving the base for 8 s stops it at the BaseMove1 limit.
		Do ("send TowerCrane SetMoveB 1", "wait 8", "send TowerCrane SetMoveB -1");
		Assert.Equal (Host.Find ("BaseMove1").transform.position, tc.baseCrane.transform.position);
		// The platform turns 20 degrees in 1 s.
		Do ("send TowerCrane SetRotateB 1", "wait 1", "send TowerCrane SetRotateB 0");
		Assert.Equal (20, tc.platformCrane.transform.localEulerAngles.y, 1);
		Do ("send TowerCrane SetMoveHFB 1", "wait 10");
		Assert.Equal (Host.Find ("HookMove1").transform.position, tc.hookBase.transform.position);
		// The rope lengthens to its 24 limit and shortens to 2, and its z scale always equals the
		// vertical drop from hookBase to hook.
		Do ("send TowerCrane SetMoveH 1", "wait 10");
		Assert.InRange (tc.hookRope.transform.localScale.z, 23.9f, 24);
		Do ("send TowerCrane SetMoveH -1", "wait 15", "send TowerCrane SetMoveH 0");
		Assert.InRange (tc.hookRope.transform.localScale.z, 2, 2.04f);
		Assert.Equal (tc.hookRope.transform.localScale.z, tc.hookBase.transform.position.y - tc.hook.transform.position.y, 3);
		// The hook turns -20 degrees, read as 340, in 0.5 s.
		Do ("send TowerCrane SetRotateH -1", "wait 0.5", "send TowerCrane SetRotateH 0");
		Assert.Equal (340, tc.hook.transform.localEulerAngles.z, 1);
	}

	[Fact]
	public void K11_MobileCraneButtonsTurnWithinLimits ()
	{
		Start (2, 0);
		BuildingCraneControl bc = Get<BuildingCraneControl> ("MobileCrane");
		// The boom rises to 60 degrees and returns to 0, and the hook base turns to 90.
		Do ("send MobileCrane SetCrane 1", "wait 5", "send MobileCrane SetCrane 0");
		Assert.InRange (bc.platformCrane.transform.localEulerAngles.x, 59, 60);
		Do ("send MobileCrane SetCrane -1", "wait 5", "send MobileCrane SetCrane 0");
		Assert.InRange (Mathf.Repeat (bc.platformCrane.transform.localEulerAngles.x + 180, 360) - 180, -1, 1);
		Do ("send MobileCrane SetHookBase 1", "wait 6", "send MobileCrane SetHookBase 0");
		Assert.InRange (bc.hookBase.transform.localEulerAngles.y, 89, 90);
		// The base turns 20 degrees in 1 s, the rope runs between 14 and 1, and the hook turns 20
		// degrees in 0.5 s.
		Do ("send MobileCrane SetBase 1", "wait 1", "send MobileCrane SetBase 0");
		Assert.Equal (20, bc.baseCrane.transform.localEulerAngles.y, 1);
		Do ("send MobileCrane SetHook 1", "wait 8");
		Assert.InRange (bc.hookRope.transform.localScale.y, 13.9f, 14);
		Do ("send MobileCrane SetHook -1", "wait 8", "send MobileCrane SetHook 0");
		Assert.InRange (bc.hookRope.transform.localScale.y, 1, 1.04f);
		Do ("send MobileCrane SetHookR 1", "wait 0.5", "send MobileCrane SetHookR 0");
		Assert.Equal (20, bc.hook.transform.localEulerAngles.z, 1);
		// Repeated RotateBases 0 calls turn the platform until its forward axis points at
		// BaseRoot0.
		for (int i = 0; i < 30; i++)
			Do ("send MobileCrane RotateBases 0", "wait 0.02");
		Vector3 toRoot = (Host.Find ("BaseRoot0").transform.position - bc.platformCrane.transform.position).normalized;
		Assert.InRange (Vector3.Dot (bc.platformCrane.transform.forward, toRoot), 0.9999f, 1.0001f);
	}

	[Fact]
	public void K12_RopesFitTheirTargetsByRays ()
	{
		// After a second both rope rays hit, no bend points are added, and Left and Right meet at
		// centre height.
		Start (0, 0);
		Do ("wait 1");
		RopeConstruct rc = Get<RopeConstruct> ("TopHookPos");
		Assert.True (rc.InPlus && rc.InMinus);
		Assert.Empty (rc.points);
		Assert.Equal (rc.centerPos.position.y, rc.Left.transform.position.y, 3);
		Assert.Equal (rc.Left.transform.position, rc.Right.transform.position);

		Host.Reset ();
		Scenes.Register ("towers");
		Host.Load (1);
		Start (2, 0);
		Do ("wait 3");
		SetScaleRope fit = Get<SetScaleRope> ("CraneRopeFit");
		// On stage 2 the fitted rope's z scale must equal its drop to 0.3 below the target, to
		// whole-unit precision.
		float reach = fit.transform.position.y - (fit.Target.transform.position.y - 0.3f);
		Assert.Equal (reach, fit.transform.localScale.z, 0);
	}
}
