/*
 * Moves the player toward PlayerInfo.DanceDestination, the point recorded by DanceTo, by pushing
 * the rigidbody along the normalized direction each Input call. Transition returns the named next
 * state once the player is closer than minimumDistance.
 */
using UnityEngine;

public class GoToDanceState : PlayerState {
	public string nextStateName;
	public float maxSpeed = 9.0f;
	public float minimumDistance = 1.0f;
	public float acceleration = 7.0f;
	
	private State nextState_;
	private PlayerInfo playerInfo_;
	
	public void Awake() {
		nextState_ = GetStateByName(nextStateName);
		playerInfo_ = GetPlayerInfo();
	}

	public override void Enter() {
	}

	public override void Exit() {
	}
	
	public override State Transition() {
		if (playerInfo_ == null) {
			return null;
		}
		
		// With minimumDistance 1, a destination 0.8 units away switches state, and one 1.0 unit
		// away does not.
		if (Vector3.Distance(playerInfo_.DanceDestination, transform.position) < minimumDistance) {
			return nextState_;
		}
		
		return null;
	}
	
	public override void Input() {
		Vector3 direction = Vector3.Normalize(playerInfo_.DanceDestination - transform.position);
		gameObject.rigidbody.AddForce(direction * acceleration);
		gameObject.rigidbody.velocity = Vector3.ClampMagnitude(gameObject.rigidbody.velocity, maxSpeed + playerInfo_.GetSpeedBoost());
	}
}
