/*
 * Plays whole levels frame by frame through Play and checks what the player sees: following the
 * cursor, targeting and orbiting aliens, waking them and the speed boost that follows, the music,
 * the couple, the camera, background tiles, wrapping, the level's end and restart. Every test
 * begins with Play.Level, which builds a level and runs one frame. It then steers input with
 * Play.Aim, Play.Press and Input, runs frames and asserts. All tests share the engine's static
 * state, so they depend on the assembly setting in Play that runs one test at a time.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// One test for each thing the game does, on the example's levels.
public class JobTests {
	/// <summary>
	/// Found by name on each access, so it reads the counter of the level built now, not one kept
	/// from an earlier test.
	/// </summary>
	static WakeCounterInfo Counter { get { return GameObject.Find("WakeCounter").GetComponent<WakeCounterInfo>(); } }

	[Fact]
	public void FollowsTheCursorWithinSpeedAndHeightThenRests() {
		Play.Level(1);
		Play.Aim(4, 5);
		// top keeps the fastest speed seen and highest the greatest height over 200 frames.
		float top = 0, highest = 0;
		for (int i = 0; i < 200; i++) {
			Play.Run(1);
			// The body moves once more after the script clamps its height.
			Assert.InRange(Play.Player.transform.position.y, 0, 10 + 8 * Engine.FRAME_TIME);
			top = Math.Max(top, Play.Player.rigidbody.velocity.magnitude);
			highest = Math.Max(highest, Play.Player.transform.position.y);
		}
		// A top speed near 8 and a peak near 10 show that both limits are reached, not just kept.
		Assert.InRange(top, 7.9f, 8.001f);
		// The mouse stays on one screen spot while the camera moves, so the point under it moves
		// too, and the player ends past x = 10 though it was aimed at x = 4.
		Assert.True(highest > 9.9f && Play.Player.transform.position.x > 10);
		// Aiming at the camera's own x and y puts the mouse at the exact screen centre, since the
		// offset times pixels is 0; within 5 frames the velocity must be exactly zero.
		Play.Aim(Play.Camera.x, Play.Camera.y);
		Play.Run(5);
		Assert.Equal(Vector3.zero, Play.Player.rigidbody.velocity);
	}

	[Fact]
	public void PressingOnAnAlienTargetsItUntilLetGo() {
		Play.Level(1);
		// A press on empty space targets nothing; the button is let go before Press holds it
		// again.
		Play.Aim(0, -3);
		Input.SetMouseButton(true);
		Play.Run(2);
		Assert.Null(Play.Info.Target);
		Input.SetMouseButton(false);
		// 80 frames give the player time to reach the alien and settle 1.5 to 2.5 from it.
		Play.Press("alien1", 80);
		GameObject alien = GameObject.Find("alien1");
		Assert.Same(alien, Play.Info.Target);
		Assert.True(alien.GetComponent<Wakable>().Targeted);
		Assert.InRange(General.Distance(Play.Player, alien), 1.5f, 2.5f);
		// Press leaves the button held; one frame after letting go, both the target and the
		// alien's Targeted flag must be cleared.
		Input.SetMouseButton(false);
		Play.Run(1);
		Assert.Null(Play.Info.Target);
		Assert.False(alien.GetComponent<Wakable>().Targeted);
	}

	[Fact]
	public void AFullTurnWakesTheAlien() {
		Play.Level(1);
		GameObject alien = GameObject.Find("alien1");
		Wakable wakable = alien.GetComponent<Wakable>();
		// After 120 frames the wake is partial, and the wake animation's time must match Woken to
		// 4 decimal places.
		Play.Press("alien1", 120);
		Assert.InRange(wakable.Woken, 0.1f, 0.9f);
		Assert.Equal(wakable.Woken, alien.GetComponent<Animation>()["wake"].time, 4);
		// The button is still held; once waking ends, the alien has lost its Orbit, the counter
		// reads 1 and a boost of 3 has begun.
		Play.Until(() => !wakable.sleeping, 200);
		Assert.Null(alien.GetComponent<Orbit>());
		Assert.Equal(1, Counter.GetWoken());
		Assert.Equal(3, Play.Info.GetSpeedBoost());
		// One frame later the target is cleared, though the button was never released.
		Play.Run(1);
		Assert.Null(Play.Info.Target);
	}

	[Fact]
	public void AWakesBoostRaisesTopSpeedThenFallsToNothing() {
		Play.Level(1);
		Wakable wakable = GameObject.Find("alien1").GetComponent<Wakable>();
		// One frame of Press is enough, because the button stays held until the Until loop ends.
		Play.Press("alien1", 1);
		Play.Until(() => !wakable.sleeping, 300);
		Input.SetMouseButton(false);
		// Aiming 6 to the right keeps the player moving, so the boost shows as a speed above 8.5,
		// past the top of about 8 in the first test.
		Play.Aim(Play.Camera.x + 6, Play.Camera.y);
		Play.Run(100);
		Assert.Equal(3, Play.Info.GetSpeedBoost());
		Assert.True(Play.Player.rigidbody.velocity.magnitude > 8.5f);
		// The boost is still 3 after 100 frames, between 1 and 2.5 after 175, and 0 after 250.
		Play.Run(75);
		Assert.InRange(Play.Info.GetSpeedBoost(), 1, 2.5f);
		Play.Run(75);
		Assert.Equal(0, Play.Info.GetSpeedBoost());
	}

	[Fact]
	public void TheProximityWakerWakesALightSleeper() {
		Play.Level(1);
		Wakable sleepy = GameObject.Find("sleepyAlien").GetComponent<Wakable>();
		// No press at all: flying toward (5, 7) is enough to wake the sleepy alien.
		Play.Aim(5, 7);
		Play.Until(() => !sleepy.sleeping, 150);
		Assert.Equal(1, Counter.GetWoken());
	}

	[Fact]
	public void TracksSwellInAtStartOnEachWakeAndOnTheMusicTrigger() {
		Play.Level(1);
		// Volumes follow the order FindObjectsOfType returns; at frame 50 the first track is about
		// halfway up, and by frame 110 it is full while the others are silent.
		Play.Run(49);
		Assert.InRange(Play.Volumes()[0], 0.4f, 0.6f);
		Play.Run(60);
		Assert.Equal(new float[] { 1, 0, 0, 0 }, Play.Volumes());
		// A Wake and a flight toward (0, 7) bring in the second and fourth tracks; the third stays
		// silent.
		Counter.Wake();
		Play.Aim(0, 7);
		Play.Run(200);
		Assert.Equal(new float[] { 1, 1, 0, 1 }, Play.Volumes());
	}

	[Fact]
	public void TheWokenWomanJoinsThePlayerAsTheCouple() {
		Play.Level(1);
		GameObject woman = GameObject.Find("woman");
		// Clearing sleeping by hand, with no orbit, is enough: two frames later the woman is gone
		// and the player stands at (-8, 2, 0).
		woman.GetComponent<Wakable>().sleeping = false;
		Play.Run(2);
		Assert.True(woman == null);
		Assert.Equal(new Vector3(-8, 2, 0), Play.Player.transform.position);
		// A 5-frame press on the couple alien starts the embrace instead of targeting, hiding the
		// solo model and showing the couple model.
		Play.Press("coupleAlien", 5);
		Assert.Null(Play.Info.Target);
		Input.SetMouseButton(false);
		Assert.True(Play.Info.Couple && Play.Info.CoupleModel.animation.IsPlaying("embrace"));
		Assert.False(Play.Info.SoloModel.GetComponent<Renderer>().enabled);
		Assert.True(Play.Info.CoupleModel.GetComponent<Renderer>().enabled);
		// After 60 frames the joining has ended and the height limit is off, so a new press
		// targets the couple alien as usual.
		Play.Run(60);
		Assert.False(Play.Info.constrainHeight || Play.Info.Joining);
		Play.Press("coupleAlien", 1);
		Assert.Equal("coupleAlien", Play.Info.Target.name);
	}

	[Fact]
	public void TheDanceFloorSendsThePlayerAboveIt() {
		Play.Level(1);
		Play.Aim(7, -2);
		// Once the dance floor takes over, 150 more frames bring the player within 1.5 of (14, 1,
		// 0).
		Play.Until(() => Play.Info.GoingToDanceFloor, 300);
		Play.Run(150);
		Assert.InRange(Vector3.Distance(new Vector3(14, 1, 0), Play.Player.transform.position), 0, 1.5f);
	}

	[Fact]
	public void EnoughWakesSendThePlayerAfterTheAnglerFish() {
		Play.Level(1);
		Counter.Wake();
		Counter.Wake();
		// Two wakes leave AnglerFish unset; the third sets it to the AnglerFish object.
		Assert.Null(Play.Info.AnglerFish);
		Counter.Wake();
		Assert.Same(GameObject.Find("AnglerFish").transform, Play.Info.AnglerFish);
		Play.Aim(Play.Camera.x + 3, Play.Camera.y);
		Play.Run(5);
		// The camera is read after 5 frames and must not move over the next 50, while the player
		// climbs above y = 4.
		Vector3 camera = Play.Camera;
		Play.Run(50);
		Assert.Equal(camera, Play.Camera);
		Assert.True(Play.Player.transform.position.y > 4);
	}

	[Fact]
	public void TheCameraFollowsThePlayer() {
		Play.Level(1);
		Play.Aim(3, 5);
		Play.Run(60);
		Vector3 player = Play.Player.transform.position;
		// After 60 frames the camera stands at z = -10, within 0.2 of the player in x and y.
		Assert.True(player.x > 1 && Vector3.Distance(new Vector3(player.x, player.y, -10), Play.Camera) < 0.2f);
	}

	[Fact]
	public void SpritesFaceTheCamera() {
		Play.Level(1);
		Play.Aim(4, 0);
		Play.Run(30);
		Transform sprite = GameObject.Find("spriteAlien").transform;
		// The sprite's forward must point toward the camera to within 0.01.
		Assert.True(Vector3.Distance(Vector3.Normalize(Play.Camera - sprite.position), sprite.forward) < 0.01f);
	}

	[Fact]
	public void FourTilesSurroundTheCameraAndTheMainTileJumps() {
		Play.Level(1);
		Play.Aim(6, 2);
		// One more frame after the camera passes x = 10.5 lets the tiles move; the first one found
		// must be at (20, 0, 20), and the four together must enclose the camera in x and y.
		Play.Until(() => Play.Camera.x > 10.5f, 300);
		Play.Run(1);
		Transform[] tiles = UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.name == "background(Clone)").ToArray();
		Assert.Equal(4, tiles.Length);
		Assert.Equal(new Vector3(20, 0, 20), tiles[0].position);
		Assert.All(tiles, t => Assert.Equal(20, t.position.z));
		Assert.InRange(Play.Camera.x, tiles.Min(t => t.position.x), tiles.Max(t => t.position.x));
		Assert.InRange(Play.Camera.y, tiles.Min(t => t.position.y), tiles.Max(t => t.position.y));
	}

	[Fact]
	public void AWrappableCometComesBackOnTheOppositeSide() {
		Play.Level(1);
		Transform comet = GameObject.Find("comet").transform;
		Transform wrapper = GameObject.Find("WorldWrapper").transform;
		Vector3 velocity = comet.rigidbody.velocity;
		Play.Aim(6, 2);
		float last = comet.position.x;
		// Keeps each frame's x and reports a wrap when x jumps by more than 10 in one frame.
		Play.Until(() => {
			bool wrapped = comet.position.x > last + 10;
			last = comet.position.x;
			return wrapped;
		}, 200);
		// After the wrap the wrapper sits at the camera's x, the comet is 0 to 10 to its right,
		// and its velocity has changed.
		Assert.Equal(Play.Camera.x, wrapper.position.x);
		Assert.InRange(comet.position.x - wrapper.position.x, 0, 10);
		Assert.NotEqual(velocity, comet.rigidbody.velocity);
	}

	[Fact]
	public void RisingIntoTheLevelEnderFadesOutAndLoadsTheEnding() {
		Play.Level(0);
		Application.LoadLevel(1);
		Play.Run(1);
		// After one frame of level 1, the orchestra is a child of the main camera.
		Transform orchestra = GameObject.FindWithTag("Orchestra").transform;
		Assert.Same(UnityEngine.Camera.main.transform, orchestra.parent);
		// The height limit is turned off so the player can rise to (0, 7).
		Play.Info.constrainHeight = false;
		Play.Aim(0, 7);
		CameraFadeBehavior fade = UnityEngine.Camera.main.GetComponent<CameraFadeBehavior>();
		// Once the fade starts, the orchestra is unparented; the level stays 1 for 95 frames,
		// becomes 2 within 10 more, and the orchestra is again under the new main camera.
		Play.Until(() => fade.Alpha > 0, 300);
		Assert.Null(orchestra.parent);
		Play.Run(95);
		Assert.Equal(1, Application.loadedLevel);
		Play.Run(10);
		Assert.Equal(2, Application.loadedLevel);
		Assert.Same(UnityEngine.Camera.main.transform, orchestra.parent);
		// Loading level 0 again removes the orchestra.
		Application.LoadLevel(0);
		Play.Run(1);
		Assert.True(orchestra == null);
	}

	[Fact]
	public void EscapeRestartsWithOneRestartManager() {
		Play.Level(0);
		Application.LoadLevel(1);
		Play.Run(1);
		Input.PressKey(KeyCode.Escape);
		Play.Run(1);
		Assert.Equal(0, Application.loadedLevel);
		// Escape must reload level 0 and leave exactly one RestartManagerBehavior.
		Assert.Single(UnityEngine.Object.FindObjectsOfType<RestartManagerBehavior>());
	}
}
