/*
 * Pins down the rules behind JobTests by calling game code directly: FollowTargetState.Transition
 * at the edges of an alien's shell, Woken winding back after release, AddBoost replacing a boost,
 * OrchestraBehavior.AddTrack with bad indices, the errors of State.GetStateByName, and the
 * WorldWrapper's shift. Between frames the tests set positions, rotations and flags by hand.
 */
using System;
using UnityEngine;
using Xunit;

// The rules, branches and error paths that the jobs rest on.
public class RuleTests {
	[Fact]
	public void FollowTargetHandsOnInsideTheOpenShellAndReleaseComesFirst() {
		Play.Level(1);
		// One frame of pressing makes alien1 the target; the player is then placed by hand and
		// Transition is called directly.
		Play.Press("alien1", 1);
		FollowTargetState follow = Play.Player.GetComponent<FollowTargetState>();
		Transform player = Play.Player.transform;
		// alien1 stands at (6, 2); its shell is 2 +- 0.5 away.
		player.position = new Vector3(8.5f, 2, 0);
		// At 8.5 and 4.5 the distance is 2.5 and 1.5, the shell's edges, and the result is null;
		// at 8.4 the distance is 2.4, inside the shell, which gives OrbitState.
		Assert.Null(follow.Transition());
		player.position = new Vector3(4.5f, 2, 0);
		Assert.Null(follow.Transition());
		player.position = new Vector3(8.4f, 2, 0);
		Assert.IsType<OrbitState>(follow.Transition());
		// With the button up, FollowMouseState is returned even at 8.4, inside the shell.
		Input.SetMouseButton(false);
		Play.Run(1);
		Assert.IsType<FollowMouseState>(follow.Transition());
	}

	[Fact]
	public void AReleasedOrbitWindsBackAndResumesOnTheSameAlien() {
		Play.Level(1);
		Wakable wakable = GameObject.Find("alien1").GetComponent<Wakable>();
		Play.Press("alien1", 150);
		float woken = wakable.Woken;
		// 25 frames after release, Woken has dropped by at least 0.1 but is not 0, and 25 frames
		// of pressing raise it again.
		Assert.InRange(woken, 0.3f, 0.9f);
		Input.SetMouseButton(false);
		Play.Run(25);
		float back = wakable.Woken;
		Assert.InRange(back, 0.05f, woken - 0.1f);
		Play.Press("alien1", 25);
		Assert.True(wakable.Woken > back + 0.1f);
		Input.SetMouseButton(false);
		// After the final release Woken falls to exactly 0, and the alien is still asleep with its
		// Orbit.
		Play.Until(() => wakable.Woken == 0, 200);
		Assert.True(wakable.sleeping && wakable.GetComponent<Orbit>() != null);
	}

	[Fact]
	public void ANewBoostReplacesTheOldOneAndAShortOneStartsHalfFallen() {
		Play.Level(1);
		Play.Info.AddBoost(4, 5);
		Play.Run(1);
		// The second boost replaces the first at once and reads 2; one frame later it is about 1,
		// and after 50 frames it is 0.
		Play.Info.AddBoost(2, 1);
		Assert.Equal(2, Play.Info.GetSpeedBoost());
		Play.Run(1);
		Assert.InRange(Play.Info.GetSpeedBoost(), 0.95f, 1.05f);
		Play.Run(50);
		Assert.Equal(0, Play.Info.GetSpeedBoost());
	}

	[Fact]
	public void TheOrchestraIgnoresUnknownAndRepeatedTracks() {
		Play.Level(1);
		OrchestraBehavior orchestra = GameObject.FindWithTag("Orchestra").GetComponent<OrchestraBehavior>();
		// Both orchestra.Tracks used as an index and 0 again for a track already full must leave
		// the volumes at 1, 0, 0, 0.
		orchestra.AddTrack(orchestra.Tracks);
		Play.Run(110);
		orchestra.AddTrack(0);
		Play.Run(1);
		Assert.Equal(new float[] { 1, 0, 0, 0 }, Play.Volumes());
	}

	[Fact]
	public void GetStateByNameThrowsForAMissingOrNonStateComponent() {
		Play.Level(1);
		// The player has no DanceState, which gives a NullReferenceException; PlayerInfo exists
		// but is not a State, which gives an InvalidCastException.
		Assert.Throws<NullReferenceException>(() => State.GetStateByName("DanceState", Play.Player));
		Assert.Throws<InvalidCastException>(() => State.GetStateByName("PlayerInfo", Play.Player));
	}

	[Fact]
	public void TheWrapperShiftsALeavingCometAcrossInEachDirection() {
		Play.Level(1);
		Transform comet = GameObject.Find("comet").transform;
		Vector3 centre = GameObject.Find("WorldWrapper").transform.position;
		// Upright, then turned a quarter about z: the shift is along the world's axes either way.
		foreach (Quaternion turn in new[] { Quaternion.identity, Quaternion.AngleAxis(90, Vector3.forward) }) {
			comet.rotation = turn;
			foreach (Vector3 side in new[] { new Vector3(1, 0, 0), Vector3.left, new Vector3(0, 1, 0), Vector3.down }) {
				// Each side puts the comet 10.5 from the centre; one frame later it must be 9.5 on
				// the opposite side, a shift of 20 along that axis.
				comet.position = centre + side * 10.5f;
				Play.Run(1);
				Assert.True(Vector3.Distance(centre - side * 9.5f, comet.position) < 0.1f);
				Play.Run(1);
			}
		}
	}
}
