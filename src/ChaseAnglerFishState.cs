/*
 * Pulls the player toward the angler fish for a fixed time. Enter records the start time and sets
 * the main camera's FollowPlayerState stop flag. Input pushes toward PlayerInfo.AnglerFish, and
 * Transition returns the named next state after endStateTime seconds.
 */
using UnityEngine;

public class ChaseAnglerFishState : PlayerState {
	public float maxSpeed = 9.0f;
	public float acceleration = 7.0f;
	public string nextStateName;
	public float endStateTime = 5.0f;
	
	private State nextState_;
	private PlayerInfo playerInfo_;
	private float enterTime_;
	
	public void Awake() {
		nextState_ = GetStateByName(nextStateName);
		playerInfo_ = GetPlayerInfo();
	}

	public override void Enter() {
		Debug.Log ("CHASING ANGLERFISH");
		enterTime_ = Time.time;
		Camera.main.GetComponent<FollowPlayerState>().stop = true;
	}

	public override void Exit() {
	}
	
	public override State Transition() {
		if (Time.time - enterTime_ > endStateTime) {
			return nextState_;
		}
		return null;
	}
	
	public override void Input() {
		Vector3 direction = Vector3.Normalize(playerInfo_.AnglerFish.position - transform.position);
		gameObject.rigidbody.AddForce(direction * acceleration);
		// Speed is capped at maxSpeed plus the current boost, e.g. 9 + 2 = 11 while a boost of 2
		// is active.
		gameObject.rigidbody.velocity = Vector3.ClampMagnitude(gameObject.rigidbody.velocity, maxSpeed + playerInfo_.GetSpeedBoost());
	}
}
