using UnityEngine;
using System;

/// <summary>
/// Default moving state. It steers toward the cursor object and checks exits in a fixed priority
/// order.
/// </summary>
public class FollowMouseState : PlayerState {
	private const string NO_MOUSE_TARGET_MSG = "Mouse Target not specified";
	
	public float maxSpeed = 8;
	public float acceleration = 2;
	public float exitProximity = 1; //in world units
	public string mouseReachedStateName;
	public string objectTargetedStateName;
	public string joiningCoupleStateName = "JoiningCoupleState";
	public string goToDanceStateName = "GoToDanceState";
	public bool restrictZMovement;
	public string chaseAnglerFishState = "ChaseAnglerFishState";
	
	private PlayerInfo playerInfo_;
	private State mouseReachedState_;
	private State objectTargetedState_;
	private State joiningCoupleState_;
	private State goToDanceState_;
	private State chaseAnglerFishState_;
	
	private void Start () {
		playerInfo_ = GetPlayerInfo();
		//crash if we don't have a mouse 
		if (playerInfo_.mouseTarget == null){
			// The cursor object is required from the start. Transition's null check covers it
			// being destroyed later.
			throw new NullReferenceException(NO_MOUSE_TARGET_MSG);
		}
		
		mouseReachedState_ = GetStateByName(mouseReachedStateName);
		objectTargetedState_ = GetStateByName(objectTargetedStateName);
		
		joiningCoupleState_ = GetStateByName(joiningCoupleStateName);
		
		// With an empty name this stays null, and returning it from Transition means no change.
		if(goToDanceStateName != string.Empty){
			goToDanceState_ = GetStateByName(goToDanceStateName);
		}
		
		chaseAnglerFishState_ = GetStateByName(chaseAnglerFishState);
	}
	
	public override void Enter(){}
	
	public override void Exit(){}
	
	public override State Transition(){
		//if the mouse or its target are non-existent
		if (
			playerInfo_ == null ||
			playerInfo_.mouseTarget == null
		){
			//don't do anything
			return null;
		}
		
		//if we're targeting an object
		if(playerInfo_.GetTarget() != null){
			//go to followTargetState
			return objectTargetedState_;
		}
		
		//check for proximity with mouse
		float realDistance = General.Distance(gameObject, playerInfo_.mouseTarget);
		// Priority order: target, then cursor reached, then joining, then dance floor, then fish.
		// Being near the cursor preempts all three later exits.
		if (realDistance < exitProximity){
			//go to cursorReachedState
			return mouseReachedState_;
		}
		
		//if we're going to join a couple that we are targeting
		if (playerInfo_.Joining){
			//join!
			return joiningCoupleState_;
		}
		
		//if we're going to a dance floor
		if (playerInfo_.GoingToDanceFloor){
			return goToDanceState_;
		}
		
		//if we're going to get the anglerFish!
		if (playerInfo_.AnglerFish != null){
			return chaseAnglerFishState_;
		}
		
		//otherwise, no reason to change
		return null;
	}
	
	public override void Input(){
		if (playerInfo_ == null || playerInfo_.mouseTarget == null){
			return;
		}
		
		//set a default acceleration
		Vector3 direction = General.Direction(gameObject, playerInfo_.mouseTarget);
		// Force then clamp. With maxSpeed 8 and a boost of 3, speed never exceeds 11.
		this.rigidbody.AddForce(direction * acceleration);
		this.rigidbody.velocity = Vector3.ClampMagnitude(
			this.rigidbody.velocity,
			maxSpeed + playerInfo_.GetSpeedBoost()
		);
		
		//restore rotation
		if (transform.rotation != Quaternion.identity){
			// Each frame covers deltaTime * rotationSpeed of the remaining angle, e.g. 0.016 * 2 =
			// 3.2%, so rotation eases back to upright.
			transform.rotation = Quaternion.Slerp(
				transform.rotation,
				Quaternion.identity,
				Time.deltaTime * playerInfo_.rotationSpeed
			);
		}
		
		// Written straight to the transform after the physics push, keeping y within 0..maxHeight.
		if (playerInfo_.constrainHeight){
			transform.position = new Vector3(
				transform.position.x,
				Mathf.Clamp(transform.position.y, 0, playerInfo_.maxHeight),
				transform.position.z
			);
		}
		
		//restrict z movement
		if (restrictZMovement){
			// Pins the player to the z = 0 plane.
			transform.position = new Vector3(
				transform.position.x,
				transform.position.y,
				0
			);
		}
	}
}
