using UnityEngine;

/// <summary>
/// Idle state. The player is stopped and waits until a target is set or the cursor drifts beyond
/// exitProximity.
/// </summary>
public class AtRestState : PlayerState {
	public float exitProximity = 1;//in world units

	public string mouseMovedStateName = "FollowMouseState";
	public string targetAquiredStateName = "FollowTargetState";
	
	private PlayerInfo playerInfo_;
	private State mouseMovedState_;
	private State targetAquiredState_;
	
	private void Start () {
		playerInfo_ = GetPlayerInfo();
		mouseMovedState_ = GetStateByName(mouseMovedStateName);
		targetAquiredState_ = GetStateByName(targetAquiredStateName);
	}
	
	public override void Enter(){
		//stop motion
		gameObject.rigidbody.velocity = Vector3.zero;
	}
	
	public override void Exit(){}
	
	public override State Transition(){
		//if we can no longer measure the distance to the mouse
		if (playerInfo_ == null || playerInfo_.mouseTarget == null){
			return null;
		}
		
		//if we have a target
		if(playerInfo_.GetTarget() != null){
			//go to it
			return targetAquiredState_;
		}
		
		//check distance to mouse
		float distanceToMouse = General.Distance(gameObject, playerInfo_.mouseTarget);
		// The target check comes first, so a click wins over cursor movement in the same frame.
		if (distanceToMouse > exitProximity){
			return mouseMovedState_;
		}
		
		//no reason to change state
		return null;
	}
	
	public override void Input(){}
}
