/*
 * Holds player state shared by the PlayerState classes: the target copied each frame from the
 * mouse's MouseControl, the solo or couple model, the joining, dance-floor and angler-fish flags,
 * and a timed speed boost that fades out. Awake throws unless both child models and a MouseControl
 * on mouseTarget exist. Update then refreshes the target and winds the boost down.
 */
using UnityEngine;
using System;

public class PlayerInfo : MonoBehaviour {
	private const string NO_MOUSE_TARGET_MSG = "Mouse Target not specified";
	private const string NO_MOUSE_CONTROL_MSG = "Mouse Target must have Mouse Control component";
	private const string NO_SOLO_MSG = "Cannot find solo model";
	private const string NO_COUPLE_MSG = "Cannot find couple model";
	
	public float decellerationTime = 2; //in seconds
	public bool startAsCouple;
	public float rotationSpeed = 2;
	public bool constrainHeight;
	public float maxHeight = 10;
	public GameObject mouseTarget;
	
	private Transform anglerFish_;
	private bool goingToDanceFloor_;
	private Vector3 danceDestination_;
	private GameObject target_; 
	private bool isCouple_;
	private bool joining_;
	private MouseControl mouseControl_;
	/// <summary>
	/// speedBoost_ is the current bonus, boostTotal_ its starting value, boostTimeLeft_ the
	/// remaining duration, and decellerationStart_ the time the fade begins.
	/// </summary>
	private float speedBoost_;
	private float boostTotal_;
	private float boostTimeLeft_;
	private float decellerationStart_;
	private Transform solo_;
	private Transform couple_;
	
	public Transform AnglerFish {
		get {
			return anglerFish_;
		}
		set {
			anglerFish_ = value;
		}
	}
	
	public bool GoingToDanceFloor {
		get {
			return goingToDanceFloor_;
		}
	}
	
	public Vector3 DanceDestination {
		get {
			return danceDestination_;
		}
	}
		
	//Get target
	public GameObject Target {
		get {
			return target_;
		}
	}
	
	//Get or set isCouple;
	public bool Couple {
		get {
			return isCouple_;
		}
		// Every assignment re-toggles the renderers, so setting Couple is also how the visible
		// model switches.
		set {
			isCouple_ = value;
			SwitchModel();
		}
	}
	
	//Get or set Joining;
	public bool Joining {
		get {
			return joining_;
		}
		set {
			joining_ = value;
		}
	}

	public Transform SoloModel {
		get {
			return solo_;
		}
	}
	
	public Transform CoupleModel {
		get {
			return couple_;
		}
	}
	
	public void Awake(){
		//find models
		solo_ = transform.Find("dancer_solo_man");
		if(solo_ == null){
			throw new Exception(NO_SOLO_MSG);
		}
		couple_ = transform.Find("dancers_waltz");
		if(couple_ == null){
			throw new Exception(NO_COUPLE_MSG);
		}
		
		//crap out if there is no mouse
		if (mouseTarget == null){
			throw new NullReferenceException(NO_MOUSE_TARGET_MSG);
		}
		
		//start with no target
		target_ = null;
		
		//grab the mouseControl component from the mouse target
		mouseControl_ = mouseTarget.GetComponent<MouseControl>();
		//crap out if there is no mouseControl_ component in the mouse
		if (mouseControl_ == null){
			throw new Exception(NO_MOUSE_CONTROL_MSG);
		}
		
		speedBoost_ = 0;
		boostTimeLeft_ = 0;
		
		// Runs after both models are found, since SwitchModel does nothing while either is null.
		Couple = startAsCouple;
		Joining = false;
		
		goingToDanceFloor_ = false;
		danceDestination_ = Vector3.zero;
		anglerFish_ = null;
	}
	
	public void Update(){
		//crap out if the mouse controller is null
		if (mouseControl_ == null){
			return;
		}
		
		//update target
		target_ = mouseControl_.GetTarget();
		
		//update speed boost
		if (boostTimeLeft_ > 0){
			boostTimeLeft_ = Math.Max(boostTimeLeft_ - Time.deltaTime, 0);
			if (boostTimeLeft_ < decellerationTime){
				// Example: AddBoost(4, 5) at time 10 with decellerationTime 2 gives a fade start
				// of 13. The boost stays 4 until under 2 seconds remain, then falls linearly to 0
				// by about time 15, with Lerp clamping the fraction to 0..1.
				speedBoost_ = Mathf.Lerp(boostTotal_, 0, (Time.time - decellerationStart_) / decellerationTime);
			}
		} else {
			// Once the time is used up, both values are zeroed so GetSpeedBoost returns 0.
			speedBoost_ = boostTotal_ = 0;
		}
	}
	
	public GameObject GetTarget(){
		return target_;
	}
	
	private void SwitchModel(){
		if(solo_ != null && couple_ != null){
			ToggleChildRenderers(solo_, !isCouple_);
			ToggleChildRenderers(couple_, isCouple_);
		}
	}
	
	private void ToggleChildRenderers(Transform parent, bool enable){
		Renderer[] renderers = parent.GetComponentsInChildren<Renderer>();
		foreach(Renderer renderer in renderers){
			// Renderers tagged "hide" stay off whichever model is shown.
			renderer.enabled = renderer.tag == "hide" ? false : enable;
		}
	}
	
	public void ReleaseTarget(){
		target_ = null;
		// Clearing MouseControl's target too keeps the next Update from copying it back.
		mouseControl_.ReleaseTarget();
	}
	
	public void AddBoost(float speedModifier, float duration){
		// A new boost replaces any running one rather than adding to it.
		boostTotal_ = speedBoost_ = speedModifier;
		boostTimeLeft_ = duration;
		decellerationStart_ = Time.time + duration - decellerationTime;
	}
	
	public float GetSpeedBoost(){
		return speedBoost_;
	}
	
	public void DanceTo(Vector3 destination) {
		goingToDanceFloor_ = true;
		danceDestination_ = destination;
	}
}
