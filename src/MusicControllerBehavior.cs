using UnityEngine;
using System;

/// <summary>
/// Registers music tracks with the persistent orchestra: track 0 at start, collisionTrack when the
/// player enters this trigger.
/// </summary>
public class MusicControllerBehavior : MonoBehaviour {
	private static string NO_ORCHESTRA_MSG = "Cannot find orchestra";
	private static string NO_ORCHESTRA_BEHAVIOR_MSG = "object tagged 'orchestra' does not have Orchestra component";
	
	//the track that starts playing on collision
	public int collisionTrack = 1;
	
	private OrchestraBehavior orchestra_;
	
	private void Awake () {
		//find the Orchestra object
		GameObject orchestra = GameObject.FindWithTag("Orchestra");
		if (orchestra == null){
			throw new Exception(NO_ORCHESTRA_MSG);
		}
		
		//find the Orchestra component
		orchestra_ = orchestra.GetComponent<OrchestraBehavior>();
		if (orchestra_ == null){
			throw new Exception(NO_ORCHESTRA_BEHAVIOR_MSG);
		}
	}
	
	private void Start(){
		//initialize the Orchestra with its first track
		if (orchestra_ != null){
			// Done in Start, after every Awake has run, so the orchestra has built its audio
			// sources. Repeated requests for track 0 are ignored.
			orchestra_.AddTrack(0);
		}
	}
	
	//when the player touches us
	private void OnTriggerEnter(Collider c){
		//if the collided object is the player
		if (c.gameObject.tag == "Player"){
			//tell the Orchestra to add its track
			orchestra_.AddTrack(collisionTrack);
		}
	}
}
