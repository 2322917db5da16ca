/*
 * Drives the farm scene with scripted touches, car moves and waits passed to Do, or with single
 * Host.Frame steps, and then reads fields of the player's CarController, a bot car, the camera's
 * gGame and the touch controls. Each fact gives its input first and lets time pass before it
 * asserts, because these components only react on frames. The H1 facts cover driving and braking,
 * H2 the bot's route points, H3 grain and land scoring, and H4 the touch, mouse and drag controls.
 */
using UnityEngine;
using Xunit;

public class FarmTests : Play
{
	public FarmTests () : base ("farm") { }

	/// <summary>
	/// Car is looked up again on every read, so each assert sees the car in the current scene.
	/// </summary>
	static CarController Car { get { return Get<CarController> ("Car"); } }

	[Fact]
	public void H1_PedalsAndWheelDriveTheWheelColliders ()
	{
		// Two touches are held at once: 900,100 is the right pedal, as H4 shows, and 240,200 falls
		// on the wheel. The pedal should give motor torque 25 on a back wheel, and the wheel
		// should give a 15 degree steer on both the collider and the wheel mesh.
		Do ("touch 900 100 240 200", "wait 0.1");
		Assert.Equal (25, Car.WColBack [0].motorTorque);
		Assert.Equal (15, Car.WColForward [1].steerAngle, 3);
		Assert.Equal (15, Car.wheelsF [0].localEulerAngles.y, 2);
		Assert.Equal (1, Car.motor);

		// A single touch at 750,100 replaces both touches; brake torque 50 with motor 0 shows that
		// this point brakes instead of driving.
		Do ("touch 750 100", "wait 0.1");
		Assert.Equal (50, Car.WColBack [1].brakeTorque);
		Assert.Equal (0, Car.motor);

		// The tap at 100,700 hits the Direction button. Pressing the pedal again afterwards should
		// drive backwards, giving torque -25 and motor -1, and the tap must not leave the camera's
		// m_moveUp flag set.
		Do ("touch up", "wait 0.05", "touch 100 700", "wait 0.05", "touch up", "touch 900 100", "wait 0.1");
		Assert.False (Get<gGame> ("Camera").m_moveUp);
		Assert.Equal (-25, Car.WColBack [0].motorTorque);
		Assert.Equal (-1, Car.motor);
	}

	[Fact]
	public void H1_SpeedAboveVelSpeedBrakesByHalf ()
	{
		// The car is moved right after it starts accelerating. The brake is sampled over three
		// single frames and the largest value is kept, since the braking may appear in only one of
		// them; 25 is half of the full brake of 50 seen in the first test.
		Do ("touch 900 100", "wait 0.1", "move Car 3 0 1");
		float brake = 0;
		for (int i = 0; i < 3; i++) {
			Host.Frame ();
			brake = Mathf.Max (brake, Car.WColBack [0].brakeTorque);
		}
		Assert.Equal (25, brake);
		// Another 0.1 s later the brake must be released again.
		Do ("wait 0.1");
		Assert.Equal (0, Car.WColBack [0].brakeTorque);
	}

	[Fact]
	public void H2_PassingPointsInOrderMovesTheBotsTarget ()
	{
		// car1 is a bot CarController; botPoint is the index of its current point and botPT is
		// that point's position.
		CarController bot = Get<CarController> ("car1");
		Do ("move Car 0 0 45", "wait 0.1");
		Assert.Equal (0, bot.botPoint);
		// Each move puts the player car on the next route point, and the bot's index must advance
		// by one per point. The steer toward the new botPT flips sign between the second and third
		// points, from about 14.5 to about -10.6 degrees.
		Do ("move Car 10 0 25", "wait 0.1");
		Assert.Equal (1, bot.botPoint);
		Assert.Equal (new Vector3 (10, 1, 25), bot.botPT);
		Assert.Equal (14.53f, bot.WColForward [0].steerAngle, 1);
		Do ("move Car -10 0 35", "wait 0.1");
		Assert.Equal (2, bot.botPoint);
		Assert.Equal (-10.62f, bot.WColForward [0].steerAngle, 1);
	}

	[Fact]
	public void H3_GrainScoresInTheBedAndLandScoresWithTheMotorOn ()
	{
		// The grain spawned at start lands in the bed within two seconds, scores 4, and leaves no
		// Zerno(Clone) behind.
		Do ("wait 2");
		Assert.Equal (4, Get<gGame> ("Camera").score);
		Assert.Null (GameObject.Find ("Zerno(Clone)"));

		// Crossing the land with no pedal pressed scores nothing.
		Do ("move Car 3 0 3", "wait 0.1", "move Car 3 0 6", "wait 0.1");
		Assert.Equal (4, Get<gGame> ("Camera").score);
		// The car backs off and the pedal is held before it returns to 5.5, so the land scores one
		// point and shows Zemla0's renderer.
		Do ("move Car 3 0 -10", "touch 900 100", "wait 0.1", "move Car 3 0 5.5", "wait 0.1");
		Assert.Equal (5, Get<gGame> ("Camera").score);
		Assert.True (Get<MeshRenderer> ("Zemla0").enabled);
		// Crossing the same land again adds nothing, so each land scores only once.
		Do ("move Car 3 0 -10", "wait 0.1", "move Car 3 0 5.5", "wait 0.1");
		Assert.Equal (5, Get<gGame> ("Camera").score);
	}

	[Fact]
	public void H3_GrainMissingTheBedIsLostAndTheCameraKeepsItsHeight ()
	{
		// With the car moved off to 20,2,0, the grain misses the bed and no points are scored; the
		// camera must still sit at height 7.
		Do ("move Car 20 2 0", "wait 4");
		Assert.Equal (0, Get<gGame> ("Camera").score);
		Assert.Null (GameObject.Find ("Zerno(Clone)"));
		Assert.Equal (7, Host.Find ("Camera").transform.position.y, 3);
	}

	[Fact]
	public void H4_TouchControlsReadOnlyTheirRect ()
	{
		RepeatButtonControl pedal = Get<RepeatButtonControl> ("RightPedal");
		JoystickControl wheel = Get<JoystickControl> ("Wheel");
		ButtonControl direction = Get<ButtonControl> ("Direction");
		// The pedal touch is inside its rect and the wheel touch at 275,200 reads as joystick x
		// 0.9375.
		Do ("touch 900 100 275 200", "wait 0.05");
		Assert.True (pedal.isPressed);
		Assert.Equal (1, pedal.touchCount);
		Assert.Equal (new Vector2 (0.9375f, 0), wheel.joyPosition);
		// Moving the only touch to 600,100 takes it out of both rects, so the pedal releases and
		// the wheel recentres to zero.
		Do ("touch 600 100", "wait 0.05");
		Assert.False (pedal.isPressed);
		Assert.Equal (Vector2.zero, wheel.joyPosition);

		// Direction counts as pressed only on the frame its touch begins; on the next frame it
		// clears even though the touch is still held.
		Do ("touch up", "wait 0.05", "touch 100 700");
		Host.Frame ();
		Assert.True (direction.isPressed);
		Host.Frame ();
		Assert.False (direction.isPressed);
	}

	[Fact]
	public void H4_SmartButtonTakesTheMouseBeforeTouches ()
	{
		SmartButton button = Get<SmartButton> ("SmartButton");
		// For a touch, the button state goes Down, then Stay one frame later, then Up after
		// release.
		Do ("touch 500 750");
		Host.Frame ();
		Assert.Equal (SmartButton.ButtonState.Down, button.buttonState);
		Host.Frame ();
		Assert.Equal (SmartButton.ButtonState.Stay, button.buttonState);
		Do ("touch up", "wait 0.05");
		Assert.Equal (SmartButton.ButtonState.Up, button.buttonState);

		// The mouse path sets mouseState Down together with buttonState Down.
		Do ("mouse 500 750 down");
		Host.Frame ();
		Assert.Equal (Control.MouseState.Down, button.mouseState);
		Assert.Equal (SmartButton.ButtonState.Down, button.buttonState);
		Host.Frame ();
		Assert.Equal (SmartButton.ButtonState.Stay, button.buttonState);
		// After the mouse is released the state reads Up, and one frame later mouseState falls
		// back to Hover because the pointer is still over the button.
		Do ("mouse 500 750 up");
		Host.Frame ();
		Assert.Equal (SmartButton.ButtonState.Up, button.buttonState);
		Host.Frame ();
		Assert.Equal (Control.MouseState.Hover, button.mouseState);
		// A press at 100,100, outside the button, reports Out.
		Do ("mouse 100 100 down");
		Host.Frame ();
		Assert.Equal (Control.MouseState.Out, button.mouseState);
	}

	[Fact]
	public void H4_DragViewsFollowTheTouchDelta ()
	{
		Transform cam = Host.Find ("OrbitCamera").transform;
		// The drag from 500,400 to 510,380 moves x by +10 and y by -20, and the view reports a
		// delta of 10,20, so y is inverted. The orbit camera turns 0.2 degrees per pixel (yaw 2,
		// pitch 4) and keeps a distance of 10 from the car.
		Do ("touch 500 400", "wait 0.05", "touch 510 380");
		Host.Frame ();
		Assert.Equal (new Vector2 (10, 20), Get<DeltaView> ("DeltaView").delta);
		Assert.Equal (2, cam.eulerAngles.y, 2);
		Assert.Equal (4, cam.eulerAngles.x, 2);
		Assert.Equal (10, (cam.position - Car.transform.position).magnitude, 2);
		// From 380 to 790 the delta y is -410; at 0.2 per pixel that would take the pitch from 4
		// to -78, but it reads 340, which means the pitch is held at -20.
		Do ("touch 510 790");
		Host.Frame ();
		Assert.Equal (340, cam.eulerAngles.x, 2);
	}
}
