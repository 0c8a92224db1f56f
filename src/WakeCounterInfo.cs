/*
 * Counts woken aliens and drives the music and the angler fish from that count. Awake caches the
 * orchestra and angler fish components, logging a missing orchestra behavior but throwing on a
 * missing angler fish behavior. Each Wake increments the count, then may add one music track and
 * may release the angler fish.
 */
using UnityEngine;
using System;

public class WakeCounterInfo : MonoBehaviour {
	const string NO_ORCHESTRA_BEHAVIOR_MSG =
		"Orchestra object must have Orchestra Behavior component";
	const string NO_ANGLER_FISH_BEHAVIOR_MSG =
		"Angler Fish object must have Angler Fish Behavior component";
	
	public Transform anglerFish;
	public int aliensBeforeAnglerFish;
	
	int aliensWoken_;
	int tracksPlaying_;
	
	AnglerFishBehavior anglerFishBehavior_;
	OrchestraBehavior orchestraBehavior_;
	
	void Awake() {
		aliensWoken_ = 0;
		tracksPlaying_ = 0;
		
		GameObject orchestra = GameObject.FindWithTag("Orchestra");
		if (orchestra != null) {
			orchestraBehavior_ = orchestra.GetComponent<OrchestraBehavior>();
			if (orchestraBehavior_ == null) {
				Debug.Log(NO_ORCHESTRA_BEHAVIOR_MSG);
			}
		}

		if (anglerFish != null) {
			anglerFishBehavior_ = anglerFish.GetComponent<AnglerFishBehavior>();
			if (anglerFishBehavior_ == null) {
				throw new Exception(NO_ANGLER_FISH_BEHAVIOR_MSG);
			}
		}
	}

	void Start() {
		UpdateMusic();
	}
	
	// Public methods -----------------------------------------------------
	public void Wake() {
		// Increment aliens woken.
		aliensWoken_ += 1;
		
		// Update music.
		UpdateMusic();
		
		// Check for anglerfish.
		CheckAnglerFish();
		
		Debug.Log("Total aliens woken: " + aliensWoken_);
	}

	public int GetWoken() {
		return aliensWoken_;
	}
	
	// Private methods ----------------------------------------------------
	void CheckAnglerFish() {
		// Once the threshold is reached, each further Wake sets Waiting to false again.
		if (aliensWoken_ >= aliensBeforeAnglerFish) {
			Debug.Log("Wake anglerfish!");
			if (anglerFishBehavior_ != null) {
				anglerFishBehavior_.Waiting = false;
			}
		}
	}
	
	void UpdateMusic() {
		if (orchestraBehavior_ == null) {
			return;
		}
		
		// Add a new track.
		int numTracks = orchestraBehavior_.Tracks;
		// At most one track is added per call, in index order, until the orchestra's Tracks is
		// reached. For example, Start adds track 0 with zero woken. The first Wake then has 1 >= 1
		// and adds track 1.
		if (tracksPlaying_ < numTracks) {
			if (aliensWoken_ >= tracksPlaying_) {
				orchestraBehavior_.AddTrack(tracksPlaying_);
				tracksPlaying_ += 1;
			}
		}
	}
}
