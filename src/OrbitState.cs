using UnityEngine;
using System;

/// <summary>
/// Circles the target. More than 360 degrees wakes it on Exit. If released, the orbit runs
/// backwards until progress drops below 0.
/// </summary>
public class OrbitState : PlayerState {
	private const string NO_ORBIT_MSG = "Target must have an orbit component";
	private const string NO_WAKE_COUNTER_MSG = "Wake counter must be specified";
	private const float ORBIT_CORRECTION_MARGIN = 0.01f;
	private const float ORBIT_CORRECTION = 1.2e-2f;
	
	public string targetReleasedStateName = "FollowMouseState";
	public string orbitCompletedStateName = "FollowMouseState";
	public GameObject wakeCounter;
	
	private PlayerInfo playerInfo_;
	private Orbit orbit_;
	private State targetReleasedState_;
	private State orbitCompletedState_;
	private Vector3 orbitAxis_;
	private WakeCounterInfo wakeCounterInfo_;
	private float orbitCompleted_;
	private bool targetReleased_;
	private Wakable wakable_;
	
	private void Awake () {
		playerInfo_ = GetPlayerInfo();
		
		if (wakeCounter != null){
			wakeCounterInfo_ = wakeCounter.GetComponent<WakeCounterInfo>();
		}
		
		targetReleasedState_ = GetStateByName(targetReleasedStateName);
		orbitCompletedState_ = GetStateByName(orbitCompletedStateName);
	}
	
	public override void Enter(){
		//crap out if we're not properly hooked up
		if (playerInfo_ == null){
			return;
		}
		
		// Progress and release reset on every entry, so an interrupted orbit restarts from 0.
		orbitCompleted_ = 0;
		targetReleased_ = false;
		
		//stop player's movement
		rigidbody.velocity = Vector3.zero;
		
		//fetch the orbit thingy
		wakable_ = playerInfo_.GetTarget().GetComponent<Wakable>();
		// The target must be set on entry. Wakable is read before the Orbit check.
		orbit_ = playerInfo_.GetTarget().GetComponent<Orbit>();
		if (orbit_ == null){
			throw new Exception(NO_ORBIT_MSG);
		}
		
		//if rotation is horizontal
		if (orbit_.horizontal){
			orbitAxis_ = Vector3.down;
		} 
		//otherwise,
		else {
			// The axis is perpendicular to the line to the center, so the orbit passes through the
			// player and keeps its distance.
			orbitAxis_ = General.RandomUnitVectorAroundAxis(
				General.Direction(gameObject, orbit_.gameObject)
			);
		}
	}
	
	public override void Exit(){
		//if we completed the wake
		if (!targetReleased_){
			//wake target
			WakeTarget();
			//forget about it
			playerInfo_.ReleaseTarget();
		} 
		//otherwise, just stop the animation
		else {
			//stop animation from continuing
			if (wakable_ != null){
				wakable_.Woken = 0;
			}
			wakable_.StopAnimating();
		}
	}
	
	private void WakeTarget(){
		if (wakable_ != null) {
			//wake it!
			wakable_.sleeping = false;
			
			//remove orbit behavior
			Destroy(orbit_);
			orbit_ = null;
			
			//count the wake
			if (wakeCounterInfo_ != null){
				wakeCounterInfo_.Wake();
			}
			
			//give the player the boost
			if (playerInfo_ != null){
				playerInfo_.AddBoost(wakable_.speedBoost, wakable_.boostDuration);
			}
		}
	}
	
	public override State Transition(){
		//if the target was released
		if (targetReleased_ && orbitCompleted_ < 0){
			//go to followMouseState
			return targetReleasedState_;
		}
		
		//if we went all the way around
		if (!targetReleased_ && orbitCompleted_ > 360){
			//go to followMouseState
			return orbitCompletedState_;
		}
		
		//no reason to change state
		return null;
	}
	
	public override void Input(){
		//crap out if the PlayerInfo or the Orbit are null
		if (playerInfo_ == null || orbit_ == null){
			return;
		}
		
		if (targetReleased_){
			//once the old target has been forgotten
			targetReleased_ = (playerInfo_.GetTarget() != orbit_.gameObject);
		} else {
			//the target was forgotten if the given target is null
			targetReleased_ = (playerInfo_.GetTarget() == null);
		}
		
		
		//orbit around
		float orbitSpeed = Time.deltaTime * 360 * (targetReleased_ ? -1 : 1) / orbit_.orbitTime;
		orbitCompleted_ += orbitSpeed;
		//rotate around orbit center
		Transform center = orbit_.transform;
		transform.RotateAround(
			center.position,
			orbitAxis_,
			orbitSpeed
		);
		Debug.DrawLine(center.position, center.position + orbitAxis_ * 5);
		
		//point towards orbit center
		if (orbit_.walkOnSurface){
			transform.rotation = Quaternion.Slerp(
				transform.rotation,
				Quaternion.LookRotation(transform.position - center.position) * Quaternion.Euler(90,0,0),
				Time.deltaTime * playerInfo_.rotationSpeed
			);
		} else {
			if (transform.rotation != Quaternion.identity){
				transform.rotation = Quaternion.Slerp(
					transform.rotation,
					Quaternion.identity,
					Time.deltaTime * playerInfo_.rotationSpeed
				);
			}
		}
		
		Debug.DrawLine(center.position, transform.position + (transform.position - center.position));
		//adjust wake value to reflect orbit completion
		wakable_.Woken = orbitCompleted_ / 360;
	}
}
