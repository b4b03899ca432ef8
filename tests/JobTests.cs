// A test for each job in shared/JOBS.md, run by frames and messages as the engine starts them, in the race
// scene the example builds or in a small scene of its own; the rules the jobs rest on are checked with them.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// The engine keeps its scene, clock and PlayerPrefs in statics, so tests run one at a time and
/// each first loads a level. Time.time is never reset between tests, only the level start, so
/// assertions compare with Time.time or the level's clock rather than a fixed time.
/// </summary>
public class JobTests
{
	static void Run (float seconds)
	{
		// Math.Round keeps the frame count exact: 0.1f times 10 is about 1.0000000149 in double,
		// and without rounding frame 1 would still pass the check and run a second frame.
		for (int frame = 0; frame < Math.Round (seconds * 10); frame++) {
			Time.Step (0.1f);
		}
	}

	/// <summary>
	/// Vehicle child 1 is GunMount and its child 0 the Gun. The Gun's children in build order are
	/// muzzle 0, barrel 1, model 2, sight 3 and gun camera 4.
	/// </summary>
	static Transform Rig (RaceScene race, int child)
	{
		return race.vehicle.transform.GetChild (1).GetChild (0).GetChild (child);
	}

	/// <summary>
	/// Only objects active in the hierarchy count, so the Bullet and Rocket templates under the
	/// inactive Prefabs holder are left out and only fired copies are counted.
	/// </summary>
	static int Count (string tag)
	{
		return GameObject.FindGameObjectsWithTag (tag).Length;
	}

	/// <summary>
	/// Reads each child's own flag, so a child hidden only through its parent still counts as
	/// shown.
	/// </summary>
	static bool[] Shown (Transform parent)
	{
		return Enumerable.Range (0, parent.childCount).Select (i => parent.GetChild (i).gameObject.activeSelf).ToArray ();
	}

	[Fact]
	public void GunBurstFiresTwoSecondsThenLocksTheButtonForTwo ()
	{
		RaceScene race = RaceScene.Build ();
		Run (1);
		race.vehicle.rigidbody.velocity = new Vector3 (2, 0, 0);
		race.gun.PointerDown ();
		Run (1);
		GameObject bullet = GameObject.FindGameObjectWithTag ("Bullet");
		// The first bullet fired is first in scene order and, with no physics step, stays where it
		// was spawned, at the muzzle. (14,0,0) is seven times the vehicle's (2,0,0), as the
		// rocket's (0,0,21) is from (0,0,3) below.
		Assert.Equal (Rig (race, 0).position, bullet.transform.position);
		Assert.Equal (new Vector3 (14, 0, 0), bullet.rigidbody.velocity);
		Assert.True (Rig (race, 2).animation.isPlaying && Rig (race, 4).animation.isPlaying && race.gun.audio.isPlaying);
		Run (1.5f);
		int fired = Count ("Bullet");
		Button fire = race.gun.fireButton.GetComponent<Button> ();
		// By 2.5 s after the press the 2 s burst is over; 7 to 10 bullets allows for where the
		// frames fall.
		Assert.InRange (fired, 7, 10);
		Assert.False (fire.interactable || Rig (race, 2).animation.isPlaying || Rig (race, 4).animation.isPlaying || race.gun.audio.isPlaying);
		// pressed again while locked: nothing fires until the button is free, then the next burst comes
		race.gun.PointerUp ();
		race.gun.PointerDown ();
		Run (1);
		// The lock began when the burst ended 2 s after the first press. So at 3.5 s nothing more
		// has fired, and by 5 s the button is free and the held press fires again.
		Assert.Equal (fired, Count ("Bullet"));
		Run (1.5f);
		Assert.True (fire.interactable && Count ("Bullet") > fired);
	}

	[Fact]
	public void GunCameraSwapsWithTheMainCamera ()
	{
		RaceScene race = RaceScene.Build ();
		Run (1);
		race.gun.ToggleGunCam ();
		Assert.False (race.gun.mainCam.gameObject.activeSelf || !Rig (race, 4).gameObject.activeSelf);
		race.gun.ToggleGunCam ();
		Assert.True (race.gun.mainCam.gameObject.activeSelf && !Rig (race, 4).gameObject.activeSelf);
	}

	[Fact]
	public void BoostButtonFollowsTheVehiclesBoost ()
	{
		RaceScene race = RaceScene.Build ();
		Run (1);
		// With no boost after a second the button is disabled; one frame after boost is set, it is
		// enabled.
		Assert.False (race.gun.boostbutton.interactable);
		race.vehicle.GetComponent<VehicleParent> ().boost = 0.5f;
		Run (0.1f);
		Assert.True (race.gun.boostbutton.interactable);
	}

	[Fact]
	public void RocketLeavesTheMuzzleAndLocksItsButtonForTenSeconds ()
	{
		RaceScene race = RaceScene.Build ();
		Run (1);
		race.vehicle.rigidbody.velocity = new Vector3 (0, 0, 3);
		race.rockets.fireRocket ();
		GameObject rocket = GameObject.FindGameObjectWithTag ("Rocket");
		Assert.Equal (race.vehicle.transform.GetChild (0).GetChild (0).position, rocket.transform.position);
		Assert.Equal (new Vector3 (0, 0, 21), rocket.rigidbody.velocity);
		// At 9.8 s after firing the button is still locked, and by 10.2 s it is free: a window
		// around the 10 s lock that allows for frame timing.
		Run (9.8f);
		Assert.False (race.rockets.rocketbutton.interactable);
		Run (0.4f);
		Assert.True (race.rockets.rocketbutton.interactable);
	}

	[Fact]
	public void CurrentVehicleIsRegisteredAsPlayerForTenSeconds ()
	{
		RaceScene race = RaceScene.Build ();
		Run (1);
		RespawnPlayer spawn = race.rockets.spawnPoint.GetComponent<RespawnPlayer> ();
		Assert.Equal ("Player", race.vehicle.tag);
		Assert.Same (race.vehicle.transform, spawn.player);
		GameObject swapped = RaceScene.Make<VehicleParent> ("Bike2").gameObject, late = RaceScene.Make<VehicleParent> ("Bike3").gameObject;
		race.control.newVehicle = swapped;
		// A vehicle swapped in at about 1 s is tagged within two frames. One swapped in 10 s later
		// is not tagged, and the spawn point keeps the earlier one.
		Run (0.2f);
		Assert.Equal ("Player", swapped.tag);
		Run (10);
		race.control.newVehicle = late;
		Run (0.2f);
		Assert.Equal ("Untagged", late.tag);
		Assert.Same (swapped.transform, spawn.player);
	}

	[Fact]
	public void StartLineCountsOneLapAPassUntilTheLastWaypointRearmsIt ()
	{
		RaceScene race = RaceScene.Build ();
		// No frame has run yet, so Drive's first frame also runs every Start.
		Transform banner = GameObject.Find ("CanvasCamera").transform.GetChild (1), perk = GameObject.Find ("Perks").transform.GetChild (0);
		race.Drive (0);
		Assert.Equal ("1/3", race.lapText.text);
		Assert.Equal ("Lap 1", banner.GetComponent<TextMesh> ().text);
		Assert.True (banner.animation.isPlaying && perk.gameObject.activeSelf);
		perk.gameObject.SetActive (false);
		// A second pass over the start line without reaching WaypointLast_4 counts nothing. After
		// Drive(3), the next pass counts lap 2 and shows the perk again.
		race.Drive (0);
		Assert.Equal ("1/3", race.lapText.text);
		race.Drive (3);
		race.Drive (0);
		Assert.Equal ("2/3", race.lapText.text);
		Assert.Equal ("Lap 2", banner.GetComponent<TextMesh> ().text);
		Assert.True (perk.gameObject.activeSelf);
	}

	[Fact]
	public void FourthStartLineCrossingEndsTheRaceWithResults ()
	{
		RaceScene race = RaceScene.Build ();
		// Drive wraps the index, so legs 0 to 11 pass the start line three times, at legs 0, 4 and
		// 8; leg 12 is the fourth pass.
		for (int leg = 0; leg < 12; leg++) {
			race.Drive (leg);
		}
		// Extra race time is added and the gun camera switched on, so the end of the race must
		// hide all twelve Canvas children, bring the main camera back and clear its target.
		Run (40);
		race.gun.ToggleGunCam ();
		race.Drive (12);
		Assert.Equal (new bool[12], Shown (GameObject.Find ("Canvas").transform));
		Assert.True (race.gun.mainCam.gameObject.activeSelf && race.results.gameObject.activeInHierarchy);
		Assert.Null (race.gun.mainCam.GetComponent<CameraScript> ().target);
		Assert.Equal ((int)Time.time, PlayerPrefs.GetInt ("totalTime"));
		Assert.Equal ("3/3", race.lapText.text);
		// 13 drives of 20 frames make 26 s, plus the 40 s run, so 66 s since the level loaded,
		// which is 1:06; the pattern also accepts 1:05.
		Assert.Matches ("^1:0[56]$", race.results.text);
	}

	[Fact]
	public void FollowCameraLooksAtItsTarget ()
	{
		RaceScene race = RaceScene.Build ();
		race.vehicle.transform.position = new Vector3 (10, 0, 0);
		Run (0.1f);
		// The camera sits at the origin, so looking at (10,0,0) gives a yaw of atan2(10, 0) = 90
		// degrees.
		Assert.Equal (90, race.gun.mainCam.eulerAngles.y, 3);
	}

	[Fact]
	public void RiderIsHiddenAtNoHealthAndBackSevenSecondsLater ()
	{
		SceneManager.LoadScene ("Race");
		// Body is parented to Rider so that Damage can reach the Respawn on its parent.
		Damage rider = RaceScene.Make<Damage> ("Body", RaceScene.Make<Respawn> ("Rider").transform);
		RaceScene.Make<Transform> ("Head", rider.transform);
		RaceScene.Make<Transform> ("Hands", rider.transform);
		chkRange range = RaceScene.Make<chkRange> ("Zone", rider.transform);
		Run (0.1f);
		rider.health = -5;
		range.inRange = true;
		Run (0.1f);
		// The next Update hides the body and clears flagOnce. The body is still hidden 6.8 s later
		// and back by 7.1 s, with health restored to its starting 100 and the range check cleared.
		Assert.False (rider.gameObject.activeSelf || rider.flagOnce);
		Run (6.8f);
		Assert.False (rider.gameObject.activeSelf);
		Run (0.3f);
		Assert.True (rider.gameObject.activeSelf && rider.flagOnce && !range.inRange);
		Assert.Equal (100, rider.health);
	}

	[Fact]
	public void RangeCheckFollowsOnlyPlayerColliders ()
	{
		SceneManager.LoadScene ("Race");
		chkRange range = RaceScene.Make<chkRange> ("Zone");
		BoxCollider player = RaceScene.Make<BoxCollider> ("Bike"), rock = RaceScene.Make<BoxCollider> ("Rock");
		player.tag = "Player";
		// An untagged Rock neither ends nor starts the range; only the collider tagged Player
		// changes inRange.
		range.gameObject.SendMessage ("OnTriggerEnter", player);
		range.gameObject.SendMessage ("OnTriggerExit", rock);
		Assert.True (range.inRange);
		range.gameObject.SendMessage ("OnTriggerExit", player);
		range.gameObject.SendMessage ("OnTriggerEnter", rock);
		Assert.False (range.inRange);
	}

	[Fact]
	public void BombIconGrowsClickableNearTheSphereWithOneColliderAnApproach ()
	{
		SceneManager.LoadScene ("Race");
		ScreenDistance icon = RaceScene.Make<ScreenDistance> ("BombIcon");
		icon.sphere = new GameObject ("Sphere");
		icon.sphere.transform.position = new Vector3 (0.5f, 0, 0);
		icon.transform.localScale = new Vector3 (0.7f, 0.7f, 1);
		Run (1);
		// The sphere 0.5 units away makes the icon grow from 0.7 to 1 and become clickable;
		// Destroy takes the BoxCollider away at once.
		Assert.Equal (1, icon.transform.localScale.x, 3);
		Assert.True (icon.clickable);
		UnityEngine.Object.Destroy (icon.GetComponent<BoxCollider> ());
		Assert.Null (icon.GetComponent<BoxCollider> ());
		icon.sphere.transform.position = new Vector3 (5, 0, 0);
		Run (1);
		Assert.Equal (0.7, icon.transform.localScale.x, 3);
		Assert.False (icon.clickable);
		// Each new approach adds one BoxCollider, and moving away again takes it off within one
		// frame.
		icon.sphere.transform.position = new Vector3 (0, 0, 0);
		Run (1);
		Assert.NotNull (icon.GetComponent<BoxCollider> ());
		icon.sphere.transform.position = new Vector3 (5, 0, 0);
		Run (0.1f);
		Assert.Null (icon.GetComponent<BoxCollider> ());
	}

	[Fact]
	public void TouchControlsWriteTheirInputWhileHeld ()
	{
		RaceScene race = RaceScene.Build ();
		UIController ui = race.controls;
		// Each key is set to 1 first, so reading 0 after a frame shows that keys not held are
		// reset.
		foreach (string key in new[] { "Race", "Turn", "Break", "Boost" }) {
			PlayerPrefs.SetFloat (key, 1);
		}
		var presses = new (Action down, Action up, string key, float value)[] {
			(ui.OnPointerDown_Up, ui.OnPointerUp_Up, "Race", 1), (ui.OnPointerDown_Down, ui.OnPointerUp_Down, "Race", -1),
			(ui.OnPointerDown_Left, ui.OnPointerUp_Left, "Turn", -1), (ui.OnPointerDown_Right, ui.OnPointerUp_Right, "Turn", 1),
			(ui.OnPointerDown_Break, ui.OnPointerUp_Break, "Break", 1), (ui.OnPointerDown_Boost, ui.OnPointerUp_Boost, "Boost", 1) };
		foreach (var press in presses) {
			Run (0.1f);
			Assert.Equal (0, PlayerPrefs.GetFloat (press.key));
			press.down ();
			Run (0.2f);
			Assert.Equal (press.value, PlayerPrefs.GetFloat (press.key));
			// Only the brake press shows the handDown sprite on the brake button's Image, and
			// releasing it clears the sprite.
			Assert.Equal (press.key == "Break" ? ui.handDown : null, ui.handBreak.GetComponent<Image> ().overrideSprite);
			press.up ();
		}
		Assert.Null (ui.handBreak.GetComponent<Image> ().overrideSprite);
	}

	[Fact]
	public void WaypointsSettleAboveTheTerrainAndStartTheGameController ()
	{
		RaceScene race = RaceScene.Build ();
		Run (0.1f);
		// The ground box spans y -2 to 0, so a waypoint settled extraHight 2 above its top ends at
		// y 2. The GameController is found only once it is active, as Find skips inactive objects.
		Assert.Equal (2, race.track.GetChild (2).position.y, 3);
		Assert.NotNull (GameObject.Find ("GameController"));
	}

	[Fact]
	public void WaypointSettingLeavesOtherGroundAndPerksAlone ()
	{
		SceneManager.LoadScene ("Race");
		// The untagged Rock lies right under the perk, so a downward ray from (0,20,0) would meet
		// its top at y 1. Yet the perk keeps y 20 and the GameController stays hidden.
		RaceScene.Make<BoxCollider> ("Rock").transform.localScale = new Vector3 (10, 2, 10);
		WPSetting perks = RaceScene.Make<WPSetting> ("Perks");
		perks.gameController = RaceScene.Make<Transform> ("GameController");
		perks.gameController.gameObject.SetActive (false);
		Transform perk = RaceScene.Make<Transform> ("Perk", perks.transform);
		perk.position = new Vector3 (0, 20, 0);
		Run (0.1f);
		Assert.Equal (20, perk.position.y);
		Assert.False (perks.gameController.gameObject.activeSelf);
	}

	[Fact]
	public void LoadingDotsShowOneByOne ()
	{
		foreach (string level in new[] { "Splash", "Loading" }) {
			SceneManager.LoadScene (level);
			Transform dots = RaceScene.Make<animatedots> ("Dots").transform;
			for (int i = 0; i < 3; i++) {
				RaceScene.Make<Transform> ("Dot", dots).gameObject.SetActive (false);
			}
			Run (0.2f);
			// After 0.2 s and again after 0.7 s, the Splash dots are one behind the Loading dots.
			Assert.Equal (new[] { true, level != "Splash", false }, Shown (dots));
			Run (0.5f);
			Assert.Equal (new[] { true, true, level != "Splash" }, Shown (dots));
		}
	}

	[Fact]
	public void FlippedVehicleIsTurnedBack ()
	{
		SceneManager.LoadScene ("Race");
		flipBack bike = RaceScene.Make<flipBack> ("Bike");
		bike.transform.eulerAngles = new Vector3 (0, 40, 140);
		Run (0.1f);
		// A roll of 140 degrees is left alone. -160 reads back as 200 from eulerAngles, and the
		// bike is turned upright with every angle reset to 0.
		Assert.Equal (new Vector3 (0, 40, 140), bike.transform.eulerAngles);
		bike.transform.eulerAngles = new Vector3 (0, 40, -160);
		Run (0.1f);
		Assert.Equal (new Vector3 (0, 0, 0), bike.transform.eulerAngles);
	}

	[Fact]
	public void LookAtFollowsTheTargetThenTheGunCamera ()
	{
		SceneManager.LoadScene ("Race");
		lookAt look = RaceScene.Make<lookAt> ("Sight");
		look.target = RaceScene.Make<Transform> ("Target");
		look.target.position = new Vector3 (10, 0, 0);
		Transform rig = RaceScene.Make<Transform> ("Rig");
		rig.tag = "guncam";
		for (int i = 0; i < 5; i++) {
			RaceScene.Make<Transform> ("Part", rig);
		}
		rig.GetChild (4).position = new Vector3 (-10, 0, 0);
		Run (3.2f);
		Assert.Equal (90, look.transform.eulerAngles.y, 3);
		look.target.gameObject.SetActive (false);
		Run (0.1f);
		// Rig part 4 at (-10,0,0), seen from the origin, gives atan2(-10, 0) = -90 degrees, which
		// eulerAngles reads as 270.
		Assert.Equal (270, look.transform.eulerAngles.y, 3);
	}

	[Fact]
	public void OnTrackPrintsWhatTheForwardRayMeets ()
	{
		SceneManager.LoadScene ("Race");
		// Boxes are unit size at their positions: the Marker spans z 9.5 to 10.5 straight ahead at
		// yaw 0, and the Wall lies on +x, met after turning to yaw 90.
		RaceScene.Make<BoxCollider> ("Marker", RaceScene.Make<Transform> ("MapPositions")).transform.position = new Vector3 (0, 0, 10);
		RaceScene.Make<BoxCollider> ("Wall").transform.position = new Vector3 (10, 0, 0);
		playerOnTrack bike = RaceScene.Make<playerOnTrack> ("Bike");
		StringWriter output = new StringWriter ();
		// print writes to Console, so swapping its writer collects the printed lines.
		Console.SetOut (output);
		Run (0.1f);
		bike.transform.eulerAngles = new Vector3 (0, 90, 0);
		Run (0.1f);
		Assert.Equal ("OK\nWTF\n", output.ToString ());
	}

	[Fact]
	public void MinimapPointerAndCameraFollowThePlayer ()
	{
		RaceScene race = RaceScene.Build ();
		Run (1);
		race.vehicle.transform.position = new Vector3 (30, 2, 40);
		race.vehicle.transform.eulerAngles = new Vector3 (0, 45, 0);
		Run (0.1f);
		Transform pointer = GameObject.Find ("mappointerPlayer").transform;
		// The pointer and the map camera take the vehicle's x and z at fixed heights of 900 and
		// 1500, and the pointer also takes its yaw.
		Assert.Equal (new Vector3 (30, 900, 40), pointer.position);
		Assert.Equal (45, pointer.eulerAngles.y);
		Assert.Equal (new Vector3 (30, 1500, 40), GameObject.Find ("MapCamera").transform.position);
	}

	[Fact]
	public void RaceTimerShowsLevelTimeLessFourSeconds ()
	{
		PlayerPrefs.SetInt ("totalTime", 3);
		RaceScene race = RaceScene.Build ();
		Run (0.1f);
		Assert.Equal ((int)Time.time - 3, PlayerPrefs.GetInt ("totalTime"));
		FieldInfo goal = typeof (timer).GetField ("goalTime", BindingFlags.NonPublic | BindingFlags.Instance);
		int before = (int)goal.GetValue (race.clock);
		race.clock.IncreaseTime ();
		// goalTime is private and read by reflection; IncreaseTime adds 30 to it.
		Assert.Equal (before + 30, goal.GetValue (race.clock));
		Run (69.5f);
		// Build restarted the level clock, so 0.1 s plus 69.5 s is 69.6 s since load. Less 4 s,
		// that is 65.6 s, shown as 1:05.
		Assert.Equal ("1:05", race.timeText.text);
	}

	[Fact]
	public void WrongWayWarningShowsTwoAndAHalfSecondsOffTheCurrentWaypoint ()
	{
		RaceScene race = RaceScene.Build ();
		// Canvas child 11 is WrongWay, placed after the eleven children Build pads the Canvas to.
		Transform warning = GameObject.Find ("Canvas").transform.GetChild (11);
		Run (5.5f);
		// The current waypoint is still the first, at x 0 along +x. Facing WaypointLast_4 from
		// (-50,2,0) turns the vehicle about 63 degrees off it.
		race.vehicle.transform.LookAt (race.track.GetChild (3).position);
		Run (2.3f);
		// The warning is hidden at 2.3 s and shown at 2.7 s, around a 2.5 s delay; facing yaw 90
		// again clears it within a frame.
		Assert.False (warning.gameObject.activeSelf);
		Run (0.4f);
		Assert.True (warning.gameObject.activeSelf);
		race.vehicle.transform.eulerAngles = new Vector3 (0, 90, 0);
		Run (0.1f);
		Assert.False (warning.gameObject.activeSelf);
		// Driving through waypoints 0 to 2 keeps it hidden as the target waypoint moves ahead.
		race.Drive (0);
		race.Drive (1);
		race.Drive (2);
		Assert.False (warning.gameObject.activeSelf);
	}
}
