using UnityEngine;

/// <summary>
/// Plays the embrace on the couple model and waits for it to finish before moving on.
/// </summary>
public class JoiningCoupleState : PlayerState {
	private const string EMBRACE_ANIMATION = "embrace";
	
	public string joinedStateName = "FollowMouseState";
	
	private PlayerInfo playerInfo_;
	private State joinedState_;
	
	private void Awake(){
		playerInfo_ = GetPlayerInfo();
		
		joinedState_ = GetStateByName(joinedStateName);
	}
	
	public override void Enter(){
		//stop any movement
		rigidbody.velocity = Vector3.zero;
		//point towards dancer (always on left for now)
		transform.forward = Vector3.left;
		
		//become the couple
		playerInfo_.Couple = true;
		// Couple is set first so the couple model is visible when the animation starts.
		playerInfo_.CoupleModel.animation.Play(EMBRACE_ANIMATION);
	}
	
	public override void Exit(){
		// Height limits are lifted only here, once the embrace ends.
		playerInfo_.constrainHeight = false;
	}
	
	public override State Transition(){
		//if we're done
		if (!playerInfo_.CoupleModel.animation.IsPlaying(EMBRACE_ANIMATION)){
			//ensure the final pose if we are disrupted anyway
			playerInfo_.CoupleModel.animation.Play();
			//we're no longer joining
			playerInfo_.Joining = false;
			//go to joinedState
			return joinedState_;
		}
		//no reason to change state
		return null;
	}
	
	public override void Input(){}
}
