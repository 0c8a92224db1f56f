using UnityEngine;
using System;

/// <summary>
/// Trails the player each frame and wakes light sleepers that its trigger touches.
/// </summary>
public class ProximityWakerBehavior : MonoBehaviour {
	private const string NO_WAKE_COUNTER_MSG = "Wake counter cannot be found";
	
	public bool countWakes;
	
	private Transform player_;
	private WakeCounterInfo wakeCounterInfo_;

	private void Awake(){
		player_ = GameObject.Find("Player").transform;
		wakeCounterInfo_ = GameObject.Find("WakeCounter").GetComponent<WakeCounterInfo>();
		if (wakeCounterInfo_ == null){
			throw new Exception(NO_WAKE_COUNTER_MSG);
		}
	}
	
	private void OnTriggerEnter(Collider c){
		//get the wake behavior of the thing we collided with
		Wakable wakeable = c.GetComponent<Wakable>();
		//if the thing has wake behavior
		if (wakeable != null && wakeable.lightSleeper && wakeable.sleeping) {
			//wake it!
			wakeable.sleeping = false;
			//count it as a wake if we haven't already
			if (wakeCounterInfo_ != null && countWakes){
				wakeCounterInfo_.Wake();
				Debug.Log("woken " + c.gameObject);
			}			
		}
	}
	
	private void Update(){
		// Moves through the rigidbody so triggers register at the player's position.
		rigidbody.position = player_.position;
	}
}
