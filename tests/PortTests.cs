/*
 * Drives the port crane game and its menus through Do commands, scene loads and single frames,
 * checking menu layout and PlayerPrefs progress, level set-up, crane controls and limits,
 * container delivery, losses on obstacles, digging, the older menu, crate carrying and visual
 * helpers. The static helpers build on each other: Game enters a level and resumes it, Turn and
 * Lift are closed-loop steerers that feed knob drags and slider mouse positions frame by frame
 * until the body angle or hook height settles, and Deliver chains them into one pick-up and drop
 * run. Progress lives in the keys LevelEnded, LevelCurrent and lvl, each suffixed with the
 * location.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PortTests : Play
{
	public PortTests () : base ("port") { }

	/// <summary>
	/// Each property is looked up again on every read, so the same code keeps working after a scene
	/// reload.
	/// </summary>
	static Main Main { get { return Get<Main> ("Excavator"); } }
	static Transform Hook { get { return Host.Find ("CRAHOOK").transform; } }

	/// <summary>
	/// anchoredPosition is read because the menu places its buttons by anchor offsets.
	/// </summary>
	static Vector2 At (string button) { return ((RectTransform)Host.Find (button).transform).anchoredPosition; }

	static string Sprite (string button, string child = null)
	{
		Transform t = Host.Find (button).transform;
		// With no child name given, the button's own Image sprite is read; otherwise the named
		// child's sprite is read.
		return (child == null ? t : t.FindChild (child)).GetComponent<Image> ().sprite.name;
	}

	/// From the menu's first run into the game on that level of location 0, played from the start.
	static void Game (int level = 0)
	{
		// A LevelEnded0 value of level minus one unlocks exactly that level, since levels open one
		// past the last finished one; Game(0) writes -1, meaning none finished.
		Do ("wait 0.1", "pref LevelEnded0 " + (level - 1));
		// The menu is reloaded so it reads the pref on its start.
		Host.Load (0);
		// A level starts with time stopped (E3 shows the body not turning before this), so the
		// Pause message here resumes play.
		Do ("wait 0.1", "send MenuManager SelectLocation 0", "send MenuManager LoadLevel " + level, "wait 0.1", "send Excavator Pause");
	}

	/// Turns the crane's body to the angle with the joystick knob.
	static void Turn (float angle)
	{
		// Each frame the knob is dragged away from its 150,150 centre by ten times the angle
		// error, limited to ±80 pixels, so any error above 8 degrees turns at full rate.
		Transform body = Host.Find ("Body").transform;
		Do ("send Knob Down");
		for (int i = 0; i < 600; i++) {
			// The error is wrapped into -180..180 so the shorter way round is taken; for a target
			// of 0 and a body at 350, Repeat(190, 360) - 180 gives 10.
			float e = Mathf.Repeat (angle - body.localEulerAngles.z + 180, 360) - 180;
			if (Mathf.Abs (e) < 0.2f)
				break;
			Do ("drag Knob " + (150 + Mathf.Clamp (e * 10, -80, 80)) + " 150");
			Host.Frame ();
		}
		// The knob is recentred before release so the body stops instead of coasting on the last
		// drag.
		Do ("drag Knob 150 150", "send Knob Up", "wait 0.1");
	}

	/// Moves the hook toward the height with the bucket slider, at most at that slider value.
	static void Lift (float y, float speed = 1)
	{
		Do ("send Excavator OnBucketSliderDown");
		// best is the closest the hook has come, and stuck counts frames without at least 1E-04 of
		// progress; ten such frames end the loop, which is how a target beyond a travel limit
		// stops.
		float best = Mathf.Abs (Hook.position.y - y);
		for (int i = 0, stuck = 0; i < 300 && stuck < 10 && best > 0.05f; i++) {
			// The gain of 2 means half a unit of error already reaches the full speed; speed
			// limits how far the slider is pushed.
			float v = Mathf.Clamp ((y - Hook.position.y) * 2, -speed, speed);
			// The slider is centred at 400 with 199 pixels of travel each way: v = 1 gives 201 and
			// v = -1 gives 599.
			Host.Mouse (new Vector2 (950, 400 - 199 * v), true);
			Host.Frame ();
			float e = Mathf.Abs (Hook.position.y - y);
			stuck = e < best - 1E-04f ? 0 : stuck + 1;
			best = System.Math.Min (best, e);
		}
		// The mouse is released at the centre before the slider-up message, so no movement is left
		// after the loop.
		Host.Mouse (new Vector2 (950, 400), false);
		Do ("send Excavator OnBucketSliderUp", "wait 0.3");
	}

	/// <summary>
	/// One delivery: lower to 0 to take the container, raise to 4 to clear obstacles, turn to the
	/// drop angle, lower to 2 to drop it, wait for it to settle, raise to 6 and turn back to 0.
	/// </summary>
	static void Deliver (float angle)
	{
		Lift (0);
		Lift (4);
		Turn (angle);
		Lift (2);
		Do ("wait 10");
		Lift (6);
		Turn (0);
	}

	[Fact]
	public void E1_MenuLaysOutLocationsAndTheLevelGrid ()
	{
		Do ("wait 0.1");
		// The first menu run writes these defaults: 5 locations, LevelEnded4 at -1 and 6 levels in
		// location 0.
		Assert.Equal (5, PlayerPrefs.GetInt ("LocationsCount"));
		Assert.Equal (-1, PlayerPrefs.GetInt ("LevelEnded4"));
		Assert.Equal (6, PlayerPrefs.GetInt ("LevelCount0"));
		Do ("send MenuManager SelectMenu 1");
		Assert.True (Host.Find ("CountryMenu").activeSelf);
		Assert.False (Host.Find ("MainMenu").activeSelf);
		Do ("send MenuManager SelectCountry 1");
		Assert.True (Host.Find ("LocationsMenu").activeSelf);
		// Locations sit 120 apart and centred: country 1 shows three, from -120 to 120, and
		// country 0 shows five, from -240 to 240.
		Assert.Equal (new Vector2 (-120, 0), At ("Location0"));
		Assert.Equal (new Vector2 (120, 0), At ("Location2"));
		Assert.False (Host.Find ("Location3").activeSelf);
		Do ("send MenuManager SelectCountry 0");
		Assert.Equal (new Vector2 (-240, 0), At ("Location0"));
		Assert.Equal (new Vector2 (240, 0), At ("Location4"));

		Do ("send MenuManager SelectLocation 0");
		Assert.True (Host.Find ("LevelMenu").activeSelf);
		// Location 0's six level buttons fill a row of five from -240 to 240 at y 100, and the
		// sixth sits alone centred at 0,-60. Only the first is unlocked; locked buttons show
		// Blocked with the Star4 image and hide their text.
		Assert.Equal (new Vector2 (-240, 100), At ("LevelButton0"));
		Assert.Equal (new Vector2 (240, 100), At ("LevelButton4"));
		Assert.Equal (new Vector2 (0, -60), At ("LevelButton5"));
		Assert.Equal ("Unlocked", Sprite ("LevelButton0"));
		Assert.Equal ("Star0", Sprite ("LevelButton0", "Image"));
		Assert.Equal ("Blocked", Sprite ("LevelButton1"));
		Assert.Equal ("Star4", Sprite ("LevelButton1", "Image"));
		Assert.False (Host.Find ("LevelButton1").transform.FindChild ("Text").gameObject.activeSelf);
		// Location 1 lays out fewer buttons with a different origin, and the unused ones are
		// hidden.
		Do ("send MenuManager SelectLocation 1");
		Assert.Equal (new Vector2 (-60, 20), At ("LevelButton0"));
		Assert.False (Host.Find ("LevelButton2").activeSelf);
	}

	[Fact]
	public void E1_LevelsOpenOnePastTheLastFinished ()
	{
		// LevelEnded0 1 marks levels 0 and 1 as finished, so level 2 opens with no stars and level
		// 3 stays blocked.
		Do ("wait 0.1", "pref LevelEnded0 1", "pref lvl0_0 3", "pref lvl0_1 2");
		Host.Load (0);
		Do ("wait 0.1", "send MenuManager SelectLocation 0");
		Assert.Equal ("Star3", Sprite ("LevelButton0", "Image"));
		Assert.Equal ("Star2", Sprite ("LevelButton1", "Image"));
		Assert.Equal ("Star0", Sprite ("LevelButton2", "Image"));
		Assert.Equal ("Blocked", Sprite ("LevelButton3"));
		// Loading a blocked level does nothing: no loading text is shown and the menu scene stays.
		Do ("send MenuManager LoadLevel 3", "wait 0.1");
		Assert.False (Host.Find ("TextLoading").activeSelf);
		Assert.Equal (0, Application.loadedLevel);
		// An open level shows the loading text and stores its index in LevelCurrent0 before the
		// game scene loads.
		Do ("send MenuManager LoadLevel 2");
		Assert.True (Host.Find ("TextLoading").activeSelf);
		Assert.Equal (2, PlayerPrefs.GetInt ("LevelCurrent0"));
		Do ("wait 0.1");
		Assert.Equal ("game", Application.loadedLevelName);

		// The Menu message in the game comes back straight to the level menu.
		Do ("send Excavator Menu", "wait 0.1");
		Assert.True (Host.Find ("LevelMenu").activeSelf);
		Assert.Equal (0, PlayerPrefs.GetInt ("levels"));
	}

	[Fact]
	public void E2_LevelSetUpPlacesTheLevelAndOpensItsZone ()
	{
		Game (1);
		Assert.Equal (Host.Find ("ExcavatorPlace").transform.position, Host.Find ("Excavator").transform.position);
		Assert.True (Host.Find ("Bridge0_0").activeSelf);
		Assert.False (Host.Find ("Bridge0_1").activeSelf);
		Assert.True (Host.Find ("Tutorial0_1").activeSelf);
		// Level 1 starts the goods at position 1: drop place 0 already counts as loaded and is
		// hidden, drop place 1 is the open zone, and a container is spawned 0.01 above
		// BlocksPlace.
		Assert.Equal (1, GoodsController.Instance.startPosition);
		Assert.True (Get<DropPlace> ("DropPlace0").isLoaded);
		Assert.False (Host.Find ("DropPlace0").activeSelf);
		Assert.True (Host.Find ("DropPlace1").activeSelf);
		Assert.Equal (Host.Find ("BlocksPlace").transform.position + Vector3.up * 0.01f, Host.Find ("Container(Clone)").transform.position);

		// The Level messages apply per-level settings: Level7 turns on ship sway and the storm
		// skybox, Level1 turns them back off, and Level9 raises minHookY to 2.
		Do ("send Excavator Level7");
		Assert.True (Get<SwayShip> ("Ship").enabled);
		Assert.Equal ("SkyStorm", RenderSettings.skybox.name);
		Do ("send Excavator Level1");
		Assert.True (Host.Find ("LevelOneSign").activeSelf);
		Assert.False (Get<SwayShip> ("Ship").enabled);
		Assert.Equal ("SkyCalm", RenderSettings.skybox.name);
		Do ("send Excavator Level9");
		Assert.Equal (2, Main.minHookY);
	}

	[Fact]
	public void E3_KnobAndSlidersDriveTheCraneWithinLimits ()
	{
		Do ("wait 0.1", "send MenuManager LoadLevel 0", "wait 0.1");
		Transform body = Host.Find ("Body").transform, arm = Host.Find ("Arm").transform;
		// With time still stopped, the knob input reads 80,0 (the drag clamped to 80) but the body
		// does not turn.
		Do ("send Knob Down", "drag Knob 300 150", "wait 0.5");
		Assert.Equal (0, body.localEulerAngles.z);
		Assert.Equal (new Vector2 (80, 0), Main.crane_joystick.input);
		// Once resumed, the body turns 40 degrees in 0.5 s at full knob, and the engine pitch
		// rises above 1.19.
		Do ("send Excavator Pause", "wait 0.5");
		Assert.Equal (1, Time.timeScale);
		Assert.Equal (40, body.localEulerAngles.z, 0);
		Assert.Equal (270, body.localEulerAngles.x, 1);
		Assert.True (Get<AudioSource> ("Excavator").pitch > 1.19f);
		Do ("send Knob Up", "wait 1");
		Assert.Equal (Vector2.zero, Main.crane_joystick.input);

		// A mouse at 860,590 puts the holder slider at -0.95; over 6 s the arm reaches 80 degrees.
		Do ("send Excavator OnHolderSliderDown", "mouse 860 590 down", "wait 0.1");
		Assert.Equal (-0.95f, Main.holder_slider.value, 2);
		Do ("wait 6");
		Assert.Equal (80, arm.localEulerAngles.y, 1);
		// With the mouse at 860,210 the arm comes back to 30 degrees, and releasing the slider
		// returns it to 0.
		Do ("mouse 860 210 down", "wait 12");
		Assert.Equal (30, arm.localEulerAngles.y, 1);
		Do ("mouse 860 210 up", "send Excavator OnHolderSliderUp", "wait 1");
		Assert.Equal (0, Main.holder_slider.value, 2);

		// Lift(20) stops through the stuck rule at one unit below HookHolder, which is the top
		// limit.
		Lift (20);
		Assert.Equal (Host.Find ("HookHolder").transform.position.y - 1, Hook.position.y, 3);
		// Lift(-5) stops at ground height 0, directly below the holder.
		Lift (-5);
		Assert.Equal (0, Hook.position.y, 3);
		Near (new Vector3 (Host.Find ("HookHolder").transform.position.x, 0, Host.Find ("HookHolder").transform.position.z), Hook.position);

		// Cam reparents the main camera to CamPos1. After that, Pause stops time and shows
		// PauseGUI, because the game was running.
		Do ("send Excavator Cam");
		Assert.Same (Host.Find ("CamPos1").transform, Camera.main.transform.parent);
		Do ("wait 0.1");
		Assert.True (Host.Find ("Ambient").activeSelf);
		Assert.Equal (0.07f, Get<AudioSource> ("Excavator").volume);
		Do ("send Excavator Pause");
		Assert.Equal (0, Time.timeScale);
		Assert.True (Host.Find ("PauseGUI").activeSelf);
	}

	[Fact]
	public void E4_ContainersDeliveredToEachZoneWinTheLevel ()
	{
		Game (0);
		// Lowering to 0 at the start takes the container, fills the bucket and hides the
		// container's marker.
		Lift (0);
		Assert.True (Main.bucket_filled);
		Assert.False (Host.Find ("Container(Clone)").transform.FindChild ("Marker").gameObject.activeSelf);
		Lift (4);
		// At 104 degrees the hook is over drop place 0; lowering to 2 releases the container, tags
		// it ContainerStay and empties the bucket.
		Turn (104);
		Lift (2);
		GameObject first = Host.Find ("Container(Clone)");
		Assert.Equal ("ContainerStay", first.tag);
		Assert.False (Main.bucket_filled);
		// Ten seconds lets the container settle at the zone; the goods count becomes 1 and the
		// open zone moves to drop place 1.
		Do ("wait 10");
		Near (Host.Find ("DropPlace0").transform.position, first.transform.position);
		Assert.Equal (1, GoodsController.Instance.currentGoods);
		Assert.False (Host.Find ("DropPlace0").activeSelf);
		Assert.True (Host.Find ("DropPlace1").activeSelf);
		Lift (6);
		Turn (0);
		// The second delivery, at 76 degrees, wins the level: 3 stars go to lvl0_0, LevelEnded0
		// becomes 0 and LevelCurrent0 becomes 1, and EndLevel then loads level 1.
		Deliver (76);
		Assert.True (Host.Find ("WinButton").activeSelf);
		Assert.Equal (3, PlayerPrefs.GetInt ("lvl0_0"));
		Assert.Equal (0, PlayerPrefs.GetInt ("LevelEnded0"));
		Assert.Equal (1, PlayerPrefs.GetInt ("LevelCurrent0"));
		Do ("send Excavator EndLevel", "wait 0.1");
		Assert.Equal (1, Main.currentLevel);
	}

	[Fact]
	public void E4_TheHookTakesNothingWhileTheKnobIsHeldAndEndLevelMovesOn ()
	{
		Game (0);
		// Holding the knob one pixel off centre keeps it pressed, and while it is pressed lowering
		// the hook takes nothing.
		Do ("send Knob Down", "drag Knob 151 150");
		Lift (0);
		Assert.False (Main.bucket_filled);

		// With LevelCurrent0 at 6, the level count of location 0, EndLevel moves on to location 1
		// at level 0.
		Do ("pref LevelCurrent0 6", "send Excavator EndLevel", "wait 0.1");
		Assert.Equal (1, Main.location);
		Assert.Equal (0, Main.currentLevel);
		// With Location 4 and LevelCurrent4 1, EndLevel returns to scene 0 with the level menu
		// open instead of moving on.
		Do ("pref Location 4", "pref LevelCurrent4 1", "send Excavator EndLevel", "wait 0.1");
		Assert.Equal (0, Application.loadedLevel);
		Assert.True (Host.Find ("LevelMenu").activeSelf);
	}

	[Fact]
	public void E5_ObstaclesLoseOnAFastHitOrAnyEntry ()
	{
		Game (0);
		Lift (0);
		Lift (6);
		Turn (180);
		// Over the obstacle at 180 degrees, lowering at a slider speed of 0.2 to 2.4 does not
		// lose.
		Lift (2.4f, 0.2f);
		Assert.False (Host.Find ("LoseScreen").activeSelf);
		Lift (6);
		// Lowering again at full speed to 2 hits the obstacle hard enough to lose, and the loss
		// releases the joystick.
		Lift (2, 1);
		Assert.True (Host.Find ("LoseScreen").activeSelf);
		Assert.False (Main.crane_joystick.isPressed);

		// The level scene is reloaded and resumed directly. At 225 degrees even a slow descent
		// loses, because that obstacle loses on any entry.
		Host.Load (1);
		Do ("wait 0.1", "send Excavator Pause");
		Lift (0);
		Lift (6);
		Turn (225);
		Lift (4.2f, 0.2f);
		Assert.True (Host.Find ("LoseScreen").activeSelf);
	}

	[Fact]
	public void E6_DiggingLowersTheTerrainAndTheHolesStay ()
	{
		// The older menu path loads level 1 with the terrain, and Pause resumes it.
		Do ("wait 0.1", "send Menu Level 1", "wait 0.1", "send Excavator Pause");
		TerrainData data = Get<Terrain> ("Terrain").terrainData;
		Lift (4);
		Turn (-90);
		// The mouse at 599 pushes the slider fully down; frames run until the bucket fills, for at
		// most 600 frames.
		Do ("send Excavator OnBucketSliderDown", "mouse 950 599 down");
		for (int i = 0; i < 600 && !Main.bucket_filled; i++)
			Host.Frame ();
		Do ("mouse 950 400 up", "send Excavator OnBucketSliderUp");
		// The dig records one deform of radius 4 and lowers the terrain at sample 16,22 below 0.1,
		// while sample 16,26 keeps 0.5. DigPlace is swapped for Digger, and can_dig comes back
		// between 1.9 s and 2.1 s later.
		Assert.False (Main.can_dig);
		Assert.Single (LevelInfo.deforms);
		Assert.Equal (4, LevelInfo.deforms [0].radius);
		Assert.True (data.GetHeights (16, 22, 1, 1) [0, 0] < 0.1f);
		Assert.Equal (0.5f, data.GetHeights (16, 26, 1, 1) [0, 0]);
		Assert.False (Host.Find ("DigPlace").activeSelf);
		Assert.True (Host.Find ("Digger").activeSelf);
		Do ("wait 1.9");
		Assert.False (Main.can_dig);
		Do ("wait 0.2");
		Assert.True (Main.can_dig);

		// Restart gives the terrain new TerrainData, yet the dug height is reapplied, so holes
		// survive a restart through LevelInfo.deforms.
		Do ("send Excavator Restart", "wait 0.1");
		Assert.Equal (data.GetHeights (16, 22, 1, 1) [0, 0], Get<Terrain> ("Terrain").terrainData.GetHeights (16, 22, 1, 1) [0, 0]);
		Assert.NotSame (data, Get<Terrain> ("Terrain").terrainData);
	}

	[Fact]
	public void E7_OlderMenuFollowsTheLevelFlags ()
	{
		// The older menu starts on StartGUI with one star and level 2 locked.
		Do ("wait 0.1");
		Assert.True (Host.Find ("StartGUI").activeSelf);
		Assert.Equal ("OneStar", Get<Image> ("Stars1").sprite.name);
		Assert.False (Host.Find ("Opened1").activeSelf);
		Do ("send Menu LevelSelectGUI", "wait 0.1");
		Assert.True (Host.Find ("LevelSelectGUI").activeSelf);
		Assert.False (Get<Button> ("Level2Button").interactable);
		// level1Passed is static and is read again by the menu within 0.1 s, which switches it to
		// two stars and unlocks level 2.
		LevelInfo.level1Passed = true;
		Do ("wait 0.1");
		Assert.Equal ("TwoStars", Get<Image> ("Stars1").sprite.name);
		Assert.False (Host.Find ("Locked1").activeSelf);
		Assert.True (Get<Button> ("Level2Button").interactable);
		Do ("send Menu Level2");
		Assert.True (Host.Find ("LoadScreen").activeSelf);
		Assert.Equal (2, LevelInfo.level_id);
		Do ("wait 0.1", "send Excavator Menu", "wait 0.1");
		Assert.True (Host.Find ("LevelSelectGUI").activeSelf);
		Assert.False (Host.Find ("StartGUI").activeSelf);
		// Because the flag is static it would leak into later tests, so it is reset here.
		LevelInfo.level1Passed = false;
	}

	[Fact]
	public void E8_CrateRidesTheHookAndLandsOnTheGround ()
	{
		Game (0);
		Transform crate = Host.Find ("Crate").transform;
		Lift (4);
		Turn (135);
		// At 135 degrees, lowering to 0.6 attaches the crate to the hook and disables its
		// collider.
		Lift (0.6f);
		Assert.Same (Hook, crate.parent);
		Assert.False (crate.GetComponent<BoxCollider> ().enabled);
		// Raised, the crate sits at the hook with a local rotation of 90,0,180; its collider comes
		// back after 2 s.
		Lift (3);
		Assert.Equal (Hook.position, crate.position);
		Near (new Vector3 (90, 0, 180), crate.localEulerAngles, 0.01f);
		Do ("wait 2");
		Assert.True (crate.GetComponent<BoxCollider> ().enabled);
		// Lowering at 160 degrees to the ground drops the crate: it is unparented, rests at y 1.5
		// and stands with x 0 and z 180.
		Turn (160);
		Lift (0);
		Assert.Null (crate.parent);
		Assert.Equal (1.5f, crate.position.y, 2);
		Assert.Equal (180, crate.eulerAngles.z, 1);
		Assert.Equal (0, crate.eulerAngles.x, 1);

		Assert.True (Host.Find ("TruckHighlight").activeSelf);
		Assert.False (Host.Find ("DigHighlight").activeSelf);
	}

	[Fact]
	public void E9_SwayFollowLookLodAndEmitter ()
	{
		// After a second the ship tilts within ±5 degrees on x and z. The container's centre of
		// mass is set to 0,-0.5,0 and its GoodsCenterOfMass is then disabled, so that component
		// does its work once.
		Game (0);
		Transform ship = Host.Find ("Ship").transform;
		Do ("wait 1");
		Vector3 tilt = ship.eulerAngles;
		Assert.NotEqual (Vector3.zero, tilt);
		Assert.InRange (Mathf.Repeat (tilt.x + 180, 360) - 180, -5, 5);
		Assert.InRange (Mathf.Repeat (tilt.z + 180, 360) - 180, -5, 5);
		Assert.Equal (new Vector3 (0, -0.5f, 0), Get<Rigidbody> ("Container(Clone)").centerOfMass);
		Assert.False (Get<GoodsCenterOfMass> ("Container(Clone)").enabled);
		// A new body with GoodsCenterOfMass gets a zero centre of mass after one frame.
		GameObject goods = new GameObject ("Goods");
		goods.transform.position = new Vector3 (3, 2, 1);
		Rigidbody goodsBody = goods.AddComponent<Rigidbody> ();
		goods.AddComponent<GoodsCenterOfMass> ();
		Host.Frame ();
		Assert.Equal (Vector3.zero, goodsBody.centerOfMass);
		Assert.Equal (Hook.position, Host.Find ("HookShadow").transform.position);
		Assert.Equal (Camera.main.transform.rotation.eulerAngles, Host.Find ("DropLabel").transform.rotation.eulerAngles);
		Assert.Equal (150, Camera.main.layerCullDistances [8]);
		Assert.True (Get<ParticleSystem> ("Smoke").isPlaying);
		Transform rig = Host.Find ("CameraRig").transform, holder = Host.Find ("HookHolder").transform;
		Turn (90);
		float gap = (rig.position - holder.position).magnitude;
		Do ("wait 1");
		Assert.True ((rig.position - holder.position).magnitude < gap);

		// A FollowPosition with no target logs an error and disables itself.
		FollowPosition lost = new GameObject ("Lost").AddComponent<FollowPosition> ();
		Do ("wait 0.1");
		Assert.False (lost.enabled);
		Assert.True (Logged ("Error: FollowPosition.cs -> target is not set; disabling..."));
		ParticleSystem smoke = Get<ParticleSystem> ("Smoke");
		bool stopped = false, again = false;
		// The smoke is run for 1800 frames; the test passes only if it stops at some point and
		// then plays again.
		for (int i = 0; i < 60 * 30; i++) {
			Host.Frame ();
			stopped |= !smoke.isPlaying;
			again |= stopped && smoke.isPlaying;
		}
		Assert.True (again);
	}
}
