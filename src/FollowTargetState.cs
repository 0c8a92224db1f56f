using UnityEngine;
using System;

/// <summary>
/// Approaches the clicked target until its distance is within proximityMargin of the Orbit radius,
/// then hands off to the orbit state.
/// </summary>
public class FollowTargetState : PlayerState {
	private const string NO_TARGET_MSG = "Target not specified";
	private const string NO_ORBIT_MSG = "Target must have an Orbit component";
	public float defaultMaxSpeed = 10;
	public float defaultAcceleration = 2;
	public float proximityMargin = 0.5f; //in world units
	public float decellerateDistance = 3; //in world units
	public string targetReachedStateName = "OrbitState";
	public string targetReleasedStateName = "FollowMouseState";
	
	private PlayerInfo playerInfo_;
	private GameObject target_;
	private float goalProximity_;
	private State targetReachedState_;
	private State targetReleasedState_;
	
	private void Start () {
		playerInfo_ = GetPlayerInfo();
		
		targetReachedState_ = GetStateByName(targetReachedStateName);
		targetReleasedState_ = GetStateByName(targetReleasedStateName);
	}
	
	public override void Enter(){
		Debug.Log("Entered follow target state");
		//crap out if we can't measure the distance to the target
		if (playerInfo_ == null){
			return;
		}
		
		//crap out if we don't have a target
		target_ = playerInfo_.GetTarget();
		if (target_ == null){
			throw new NullReferenceException(NO_TARGET_MSG);
		}
		
		//crap out if our target doesn't have an Orbit component;
		Orbit orbitBehavior = target_.GetComponent<Orbit>();
		if (orbitBehavior == null){
			throw new Exception(NO_ORBIT_MSG);
		}
		
		// The goal is the shell at the orbit radius, not the target's center.
		goalProximity_ = orbitBehavior.radius;
	}
	
	public override void Exit(){
		Debug.Log("Exiting follow target state");
	}
	
	public override State Transition(){
		//crap out if we can't measure the distance to the target
		if (playerInfo_ == null){
			return null;
		}
		
		//return to followMouseState if we no longer have a target
		if (playerInfo_.GetTarget() == null){
			// Release is checked before distance, so letting go never counts as arriving.
			return targetReleasedState_;
		}
		
		//check distance to target
		float distanceToTarget = General.Distance(gameObject, target_);
				
		//if we're within the target goal proximity
		if (target_ == playerInfo_.GetTarget() && InProximityRegion(distanceToTarget)){
			//we're done
			return targetReachedState_;
		}
		
		//if our target is not the one we started
		if (target_ != playerInfo_.GetTarget()){
			//re-enter
			return this;
		}
		
		//otherwise, no reason to change state
		return null;
	}
	
	public override void Input(){
		if (playerInfo_ == null){
			return;
		}
		
		//input acceleration
		float acceleration;
		// target_ is the object cached on Enter and can lag PlayerInfo's target until Transition
		// returns this state to re-enter.
		float distanceToTarget = General.Distance(gameObject, target_);
		Vector3 direction = General.Direction(gameObject, target_);
		//if we're outside the sphere
		if (distanceToTarget > goalProximity_){
			//accelerate inwards
			acceleration = defaultAcceleration;
		} else {
			//accelerate outwards
			acceleration = -defaultAcceleration;
		}
		// Inside the shell the sign flips, pushing outward toward the radius.
		rigidbody.AddForce(direction * acceleration);
		
		//adjust velocity when we're close to the target to slow down
		float maxSpeed;
		//if we're within the decelleration zone
		if (distanceToTarget > goalProximity_ - decellerateDistance && 
			distanceToTarget < goalProximity_ + decellerateDistance){
			//scale our max speed
			maxSpeed = defaultMaxSpeed * ((distanceToTarget-goalProximity_) / decellerateDistance);
			//if we're inside the sphere
			if (distanceToTarget < goalProximity_){
				//invert our max speed
				maxSpeed = -maxSpeed;
			}
		} 
		//if we're enough far from the target
		else {
			//don't decellerate, just go from the usual speed
			maxSpeed = defaultMaxSpeed;
		}
		// The cap falls to 0 on the shell. With radius 2, decellerateDistance 3 and distance 3.5
		// it is 10 * 1.5 / 3 = 5; at distance 1 it is -3.33, inverted to 3.33.
		rigidbody.velocity = Vector3.ClampMagnitude(rigidbody.velocity, maxSpeed);
		
		//restore rotation
		if (transform.rotation != Quaternion.identity){
			transform.rotation = Quaternion.Slerp(
				transform.rotation,
				Quaternion.identity,
				Time.deltaTime * playerInfo_.rotationSpeed
			);
		}
	}
	
	//Test if distance is in proximity region
	private bool InProximityRegion(float distance){
		// Open interval. Radius 2 with margin 0.5 accepts distances strictly between 1.5 and 2.5.
		return distance > goalProximity_ - proximityMargin && 
			   distance < goalProximity_ + proximityMargin;
	}
}
