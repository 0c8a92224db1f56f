using UnityEngine;
using System;

/// <summary>
/// Cursor proxy. It follows the mouse in world space and owns the clicked target. PlayerInfo copies
/// that target every frame through GetTarget.
/// </summary>
public class MouseControl : MonoBehaviour {
	private const string NO_PLAYER_MSG = "Cannot find Player Info";
	
	public float speed = 1;
	private GameObject target_;
	private GameObject touching_;
	private PlayerInfo playerInfo_;
	
	private void Awake(){
		//find player and retrieve its PlayerInfo component
		GameObject player = GameObject.Find("Player");
		if (player != null){
			playerInfo_ = player.GetComponent<PlayerInfo>();
		}
		
		//crash if we didn't find one
		if (playerInfo_ == null){
			throw new Exception(NO_PLAYER_MSG);
		}
	}
	
	/// <summary>
	/// Depth is the negated camera z. A camera at z = -10 looking straight along +z gets depth 10,
	/// which puts the cursor on the z = 0 plane.
	/// </summary>
	private void Update () {
		//move to current mouse position
		transform.position = Camera.main.ScreenToWorldPoint(new Vector3(
			Input.mousePosition.x,
			Input.mousePosition.y,
			-Camera.main.transform.position.z
		));
		
		// Runs after the move so the click ray passes through this frame's cursor position.
		UpdateTarget();
	}
	
	private void UpdateTarget(){
		//if we just pressed the mouse button
		if (Input.GetMouseButtonDown(0)){
			RaycastHit rh;
			//check if we clicked on a wakable
			int layerMask = 1 << LayerMask.NameToLayer("Wakable");
			if (Physics.Raycast(
				Camera.main.transform.position,
				General.Direction(Camera.main.gameObject, gameObject),
				out rh,
				Mathf.Infinity,
				layerMask
			)){
				//get the orbit behavior of the rh we got
				Orbit orbit = rh.collider.GetComponent<Orbit>();
				
				//if we clicked a viable target
				if(orbit != null && (!orbit.requiresCouple || playerInfo_.Couple)){
					//use it
					target_ = orbit.gameObject;
					// Every Orbit target must also carry Wakable. ReleaseTarget clears this flag
					// again.
					target_.GetComponent<Wakable>().Targeted = true;
					
					Debug.Log("You clicked on " + rh.collider.gameObject);
				}
			}
		}
		//if we're no longer holding the mouse button
		else if (!Input.GetMouseButton(0)){
			// Holding the button keeps the target. Only letting go releases it.
			ReleaseTarget();
		}
	}
	
	private void OnTriggerEnter(Collider c){
		//if we touch an orbit
		if (c.gameObject.GetComponent<Orbit>() != null){
			//take note of it
			touching_ = c.gameObject;
		}
	}
	
	/// <summary>
	/// Only clears on leaving the remembered object, so exiting an older orbit keeps the newer one.
	/// </summary>
	private void OnTriggerExit(Collider c){
		//if it's the orbit we're currently touching 
		if (c.gameObject == touching_){
			//forget about it 
			touching_ = null;
		}
	}
	
	public GameObject GetTarget(){
		return target_;
	}
	
	public void ReleaseTarget(){
		if (target_ != null){
			target_.GetComponent<Wakable>().Targeted = false;
			target_ = null;
		}
	}
}
