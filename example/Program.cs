// The host's part, played in code: loads the Race level, builds its scene as the scene file would hold it,
// then runs the engine's frames and presses the player's buttons until the scripts end the race.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class RaceScene
{
	public GameObject vehicle;
	public Transform track;
	public ControlScript control;
	public GunFire gun;
	public fireController rockets;
	public UIController controls;
	public timer clock;
	public Text lapText, timeText, results;

	/// <summary>
	/// Every new GameObject already holds a Transform as its first component, so
	/// Make&lt;Transform&gt; returns that one and any other type is added. SetParent keeps the new
	/// object's world position at the origin, so a child made under a moved parent stores the
	/// negated parent position as its offset.
	/// </summary>
	public static T Make<T> (string name, Transform parent = null) where T : Component, new()
	{
		GameObject made = new GameObject (name);
		made.transform.SetParent (parent);
		return made.GetComponent<T> () ?? made.AddComponent<T> ();
	}

	public static RaceScene Build ()
	{
		// Loading first empties the scene, the pending Invokes and coroutines and the record of
		// started scripts, and restarts the level clock, so each Build starts fresh. PlayerPrefs
		// and Time.time carry over.
		SceneManager.LoadScene ("Race");
		RaceScene race = new RaceScene ();
		Transform canvas = Make<Transform> ("Canvas");
		// Canvas children are read by index: the texts are 0 and 1, the four buttons 2 to 5, then
		// filler panels until there are eleven children, so WrongWay lands at index 11.
		race.lapText = Make<Text> ("lapText", canvas);
		race.timeText = Make<Text> ("timeText", canvas);
		Button fire = Make<Button> ("FireButton", canvas), rocket = Make<Button> ("RocketButton", canvas);
		Button boost = Make<Button> ("BoostButton", canvas), brake = Make<Button> ("BrakeButton", canvas);
		// Brake gets an Image, whose overrideSprite the touch-control test reads for the pressed
		// sprite.
		brake.gameObject.AddComponent<Image> ();
		while (canvas.childCount < 11) {
			// childCount grows with each panel, so they are named Panel6 to Panel10.
			Make<Transform> ("Panel" + canvas.childCount, canvas);
		}
		Make<Transform> ("WrongWay", canvas).gameObject.SetActive (false);
		Transform canvasCamera = Make<Transform> ("CanvasCamera");
		Make<Transform> ("Backdrop", canvasCamera);
		// LapBanner is child 1 of CanvasCamera, after Backdrop.
		Make<TextMesh> ("LapBanner", canvasCamera).gameObject.AddComponent<Animation> ();
		Make<Transform> ("Perk", Make<Transform> ("Perks")).gameObject.SetActive (false);
		Transform mainCamera = Make<CameraScript> ("Main Camera").transform;
		Make<Transform> ("MapCamera");
		Transform pointer = Make<Transform> ("mappointerPlayer");
		GameController controller = Make<GameController> ("GameController");
		// The results text counts as shown only when both its panel and the GameController are
		// active, and the race loop in Main waits for that.
		controller.resultsPanel = Make<Transform> ("Results", controller.transform).gameObject;
		race.results = controller.resultsText = Make<Text> ("ResultsText", controller.resultsPanel.transform);
		controller.resultsPanel.SetActive (false);
		controller.gameObject.SetActive (false);

		// Centre y -1 and height 2 put the ground's top face at y 0.
		Transform ground = Make<BoxCollider> ("Ground").transform;
		ground.tag = "Terrain";
		ground.position = new Vector3 (50, -1, 50);
		ground.localScale = new Vector3 (1000, 2, 1000);
		WPSetting setting = Make<WPSetting> ("Track", Make<Transform> ("AllTracks"));
		setting.extraHight = 2;
		setting.gameController = controller.transform;
		race.track = setting.transform;
		// Child order is the lap order. The four points form a 100-unit square, (0,20,0),
		// (100,20,0), (100,20,100) and (0,20,100), starting high above the ground.
		string[] names = { "WaypointFirst_1", "Waypoint_2", "Waypoint_3", "WaypointLast_4" };
		for (int i = 0; i < names.Length; i++) {
			Transform point = Make<BoxCollider> (names [i], race.track).transform;
			point.gameObject.layer = 11;
			point.position = new Vector3 (i == 1 || i == 2 ? 100 : 0, 20, i < 2 ? 0 : 100);
			point.localScale = new Vector3 (10, 10, 10);
		}

		GameObject vehicle = race.vehicle = Make<Rigidbody> ("Bike").gameObject;
		vehicle.AddComponent<VehicleParent> ();
		// RocketMount becomes vehicle child 0 and GunMount child 1. The Gun's children are ordered
		// muzzle, barrel, model, sight and camera, as the tests index them. Positions are set with
		// the Bike at the origin and stored as offsets, so after the move below the rocket muzzle
		// is at (-50,3,2).
		Make<Transform> ("RocketMuzzle", Make<Transform> ("RocketMount", vehicle.transform)).position = new Vector3 (0, 1, 2);
		Transform gunRig = Make<Transform> ("Gun", Make<Transform> ("GunMount", vehicle.transform));
		Make<Transform> ("GunMuzzle", gunRig).position = new Vector3 (0, 2, 1);
		Make<Transform> ("Barrel", gunRig);
		Make<Animation> ("GunModel", gunRig);
		Make<Transform> ("Sight", gunRig);
		Make<Animation> ("GunCamera", gunRig).gameObject.SetActive (false);
		vehicle.AddComponent<LapCounter> ();
		vehicle.AddComponent<Waypoints> ().track = race.track;
		vehicle.AddComponent<wrongWay> ();
		vehicle.AddComponent<flipBack> ();
		vehicle.AddComponent<stickwith> ().stick = pointer;
		// The Bike starts 50 units before the first waypoint, and yaw 90 points its forward along
		// +x toward it.
		vehicle.transform.position = new Vector3 (-50, 2, 0);
		vehicle.transform.eulerAngles = new Vector3 (0, 90, 0);
		mainCamera.GetComponent<CameraScript> ().target = vehicle.transform;
		race.control = Make<ControlScript> ("VehicleControl");
		race.control.newVehicle = vehicle;
		race.clock = Make<timer> ("HUD");
		race.clock.timetext = race.timeText;
		race.clock.totalTime = 120;

		Transform prefabs = Make<Transform> ("Prefabs");
		// Hiding the holder keeps the templates out of tag searches and frame calls. Copies made
		// by Instantiate keep the template's own active flag and have no parent, so they are
		// active.
		prefabs.gameObject.SetActive (false);
		Transform bullet = Make<Rigidbody> ("Bullet", prefabs).transform, rocketPrefab = Make<Rigidbody> ("Rocket", prefabs).transform;
		bullet.tag = "Bullet";
		rocketPrefab.tag = "Rocket";
		GunFire gun = race.gun = Make<GunFire> ("Weapons");
		gun.gameObject.AddComponent<AudioSource> ();
		gun.bullet = bullet;
		gun.guns = new[] { race.control.transform };
		gun.fireButton = fire.transform;
		gun.mainCam = mainCamera;
		gun.boostbutton = boost;
		fireController rockets = race.rockets = gun.gameObject.AddComponent<fireController> ();
		rockets.rocket = rocketPrefab;
		rockets.target = race.control.transform;
		rockets.spawnPoint = Make<RespawnPlayer> ("SpawnPoint").transform;
		rockets.rocketbutton = rocket;
		race.controls = Make<UIController> ("TouchControls");
		race.controls.handBreak = brake;
		race.controls.handDown = new Sprite ();
		return race;
	}

	// Drives the vehicle to that waypoint in 2 s of frames, then the engine's trigger message as it enters it
	public void Drive (int index)
	{
		// The modulo wraps the leg number, so leg 4 drives back to the first waypoint.
		Transform point = track.GetChild (index % track.childCount);
		Vector3 from = vehicle.transform.position, to = point.position;
		vehicle.transform.LookAt (to);
		// Velocity is the whole gap over 2 s: from (-50,2,0) to (0,20,0) it is (25,9,0). The
		// position is then set frame by frame, since no physics step moves the body.
		vehicle.rigidbody.velocity = (to - from) * 0.5f;
		for (int frame = 1; frame <= 20; frame++) {
			vehicle.transform.position = from + (to - from) * (frame / 20f);
			Time.Step (0.1f);
		}
		// With no collisions in the engine, the trigger is sent by hand to every script on the
		// Bike, after the last frame has placed it on the waypoint.
		vehicle.SendMessage ("OnTriggerEnter", point.GetComponent<BoxCollider> ());
	}

	static void Main ()
	{
		RaceScene race = Build ();
		// The throttle is pressed once and held for the whole race.
		race.controls.OnPointerDown_Up ();
		// Legs run until the results text is shown. By the end-of-race test that happens on leg
		// 12, the fourth pass of the first waypoint.
		for (int leg = 0; !race.results.gameObject.activeInHierarchy; leg++) {
			// The gun is held from leg 1 and released on leg 3, when one rocket is fired.
			if (leg == 1) {
				race.gun.PointerDown ();
			} else if (leg == 3) {
				race.gun.PointerUp ();
				race.rockets.fireRocket ();
			}
			race.Drive (leg);
			Console.WriteLine ("lap " + race.lapText.text + "  time " + race.timeText.text + "  bullets " + GameObject.FindGameObjectsWithTag ("Bullet").Length
				+ "  rockets " + GameObject.FindGameObjectsWithTag ("Rocket").Length + "  Race " + PlayerPrefs.GetFloat ("Race"));
		}
		Console.WriteLine ("results " + race.results.text);
	}
}
