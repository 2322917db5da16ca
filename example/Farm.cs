// The farm game's scene 0: the player's truck and the harvester bot "car1", waypoints p0..p3, grain,
// land tiles, and the touch controls that gGame on "Camera" reads.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Registers scene 0 with a builder that lays the ground, four numbered waypoints and two
	/// hidden land tiles, then the grain prefab, the camera holding gGame with its touch widgets,
	/// the player's truck and the bot harvester. The bot receives the grain prefab and a grain
	/// point on its own body, while the camera follows the player through TrackPos. Widget attaches
	/// a control and sets its screen rectangle, and Car builds a car whose four wheel colliders are
	/// split into front and back pairs.
	/// </summary>
	static void Farm ()
	{
		Host.Scene (0, "farm", () => {
			Box (Go ("Ground", null, 0, -0.5f, 0), 200, 1, 200, false);
			for (int i = 0; i < 4; i++) {
				// Waypoint i takes its x from {0, 10, -10, 0} and its z from 15 + 10i, so p2
				// stands at (-10,1,35); gPoint.id carries i.
				GameObject p = Go ("p" + i, null, new float[] { 0, 10, -10, 0 } [i], 1, 15 + 10 * i);
				p.AddComponent<gPoint> ().id = i;
				Box (p, 4, 4, 4, true);
			}
			for (int i = 0; i < 2; i++) {
				GameObject tile = Go ("Zemla" + i, null, 3, 0.5f, 6 + 3 * i);
				// The tiles at z 6 and 9 have their renderers disabled, so only their boxes take
				// part.
				tile.AddComponent<MeshRenderer> ().enabled = false;
				tile.AddComponent<Zemla> ();
				Box (tile, 2, 1, 2, true);
			}

			GameObject zerno = Host.Prefab ("Zerno");
			zerno.tag = "Zerno";
			zerno.AddComponent<Zerno> ().score = 1;
			Box (zerno, 0.3f, 0.3f, 0.3f, true);
			Body (zerno, true);

			GameObject cam = Go ("Camera", null, 3, 5, -10);
			cam.tag = "MainCamera";
			cam.AddComponent<Camera> ();
			gGame game = cam.AddComponent<gGame> ();
			// The pedals are 150 wide at x 680 and 850, leaving 20 between them.
			game.rpedal = Widget<RepeatButtonControl> ("RightPedal", new Rect (850, 550, 150, 250));
			game.lpedal = Widget<RepeatButtonControl> ("LeftPedal", new Rect (680, 550, 150, 250));
			game.direction = Widget<ButtonControl> ("Direction", new Rect ());
			game.wheel = Widget<JoystickControl> ("Wheel", new Rect ());
			game.wheel.joyCenter = new Vector2 (0.2f, 0.75f);
			game.wheel.radius = 0.1f;
			Widget<SmartButton> ("SmartButton", new Rect (400, 0, 200, 100));
			Widget<DeltaView> ("DeltaView", new Rect ()).sense = 1;

			CarController player = Car ("Car", 3);
			player.tag = "Player";
			GameObject bed = Go ("Bed", player.transform, 3, 1.6f, -1);
			bed.tag = "ZernoM";
			Box (bed, 1.8f, 0.8f, 2, true);
			cam.AddComponent<TrackPos> ().pos = player.gameObject;

			CarController bot = Car ("car1", 0);
			bot.isBot = true;
			bot.zerno = zerno;
			bot.zernoPoint = Go ("ZernoPoint", bot.transform, 3, 3, -1).transform;
			bot.time_zerno = 20;

			GameObject orbit = Go ("OrbitCamera", null, 3, 5, -10);
			orbit.AddComponent<Camera> ();
			OrbitView view = Widget<OrbitView> ("OrbitCamera", new Rect (), orbit);
			view.target = player.transform;
			view.xSpeed = view.ySpeed = 10;
			view.yMinLimit = -20;
			view.yMaxLimit = 80;
		});
	}

	static T Widget<T> (string name, Rect rect, GameObject g = null) where T : Control
	{
		// When g is given the control goes on that object and name is unused, as for OrbitView on
		// the orbit camera.
		T c = (g ?? Go (name)).AddComponent<T> ();
		c.ControlRect = rect;
		return c;
	}

	/// A kinematic car at x facing +z: body box, COM, helper ff, two front and two back wheels.
	static CarController Car (string name, float x)
	{
		GameObject car = Go (name, null, x, 0, 0);
		Box (car, 2, 0.9f, 4, false).center = new Vector3 (0, 0.75f, 0);
		Body (car, true);
		CarController cc = car.AddComponent<CarController> ();
		cc.COM = Go ("COM", car.transform, x, 0.5f, 0).transform;
		cc.ff = Go ("ff", car.transform, x, 0.5f, 0);
		cc.WColForward = new WheelCollider[2];
		cc.WColBack = new WheelCollider[2];
		cc.wheelsF = new Transform[2];
		cc.wheelsB = new Transform[2];
		for (int i = 0; i < 4; i++) {
			// i 0 and 1 are the front pair at z 1.5, 2 and 3 the back pair at z -1.5; even i takes
			// x-1 and odd i x+1, so wheel 3 stands at (x+1, 0.35, -1.5).
			float wx = x + (i % 2 == 0 ? -1 : 1), wz = i < 2 ? 1.5f : -1.5f;
			WheelCollider w = Go (name + "WheelCollider" + i, car.transform, wx, 0.35f, wz).AddComponent<WheelCollider> ();
			w.radius = 0.4f;
			Transform mesh = Go (name + "Wheel" + i, car.transform, wx, 0.35f, wz).transform;
			if (i < 2) {
				cc.WColForward [i] = w;
				cc.wheelsF [i] = mesh;
			} else {
				// i - 2 maps the back wheels onto indices 0 and 1 of their own arrays.
				cc.WColBack [i - 2] = w;
				cc.wheelsB [i - 2] = mesh;
			}
		}
		cc.wheelRadius = 0.35f;
		cc.velSpeed = 10;
		return cc;
	}
}
