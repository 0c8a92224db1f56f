using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One looping AudioSource per clip, all silent until AddTrack fades one in over swellTime.
/// </summary>
public class OrchestraBehavior : MonoBehaviour {
	public const string ORCHESTRA_TAG = "Orchestra";
	
	public AudioClip[] audioClips;
	public float volume;
	//how much time it takes to swell from 0 to value
	public float swellTime; 
	//destroy Orchestra on this level
	public int destroyOnLevel;
	
	private int audioTracks_;
	private AudioSource[] audioSources_;
	//(track, swellTime) pairs
	private List<SwellInfo> swellingTracks_;
	private bool[] activeTrackMask_;
	
	private class SwellInfo {
		public int track;
		public float time;
		
		public SwellInfo(int track){
			this.track = track;
			time = 0;
		}
	}
	
	public int Tracks {
		get {
			return audioTracks_;
		}
	}
	
	private void Awake(){
		audioTracks_ = audioClips.Length;
		audioSources_ = new AudioSource[audioTracks_];
		swellingTracks_ = new List<SwellInfo>();
		
		activeTrackMask_ = new bool[audioTracks_];
		
		for (int i=0; i<audioTracks_; i++){
			//add an AudioSource component for each track
			audioSources_[i] = gameObject.AddComponent<AudioSource>();
			//assign clip
			audioSources_[i].clip = audioClips[i];
			audioSources_[i].loop = true;
			//0 volume
			audioSources_[i].volume = 0f;
			
			activeTrackMask_[i] = false;
		}
		
		// Survives scene loads until the level numbered destroyOnLevel loads.
		DontDestroyOnLoad(gameObject);
		gameObject.tag = ORCHESTRA_TAG;
	}
	
	private void Update(){
		for (int i=0; i<swellingTracks_.Count; i++){
			SwellInfo swellInfo = swellingTracks_[i];
			
			//if we're complete
			if (swellInfo.time > swellTime){
				//remove from swelling list
				swellingTracks_.RemoveAt(i--);
				//set volume
				audioSources_[swellInfo.track].volume = volume;
				
			} else {
				//advance time
				swellInfo.time += Time.deltaTime;
				//swell out
				audioSources_[swellInfo.track].volume = Mathf.Lerp(0, volume, swellInfo.time / swellTime);
			}
		}
	}
	
	//on level advance
	private void OnLevelWasLoaded(int level){
		//if we've advanced past our destruction level
		if (level == destroyOnLevel){
			//destroy the Orchestra
			Destroy(gameObject);
		}
		
		//move around with camera
		transform.parent = Camera.main.transform;
		// Parented to the camera so the music stays with the listener across levels.
		transform.localPosition = Vector3.zero;
	}
	
	public void AddTrack(int track){
		// Indices at or above the clip count are ignored, and each track swells only once.
		if (track < audioTracks_ && !activeTrackMask_[track]){
			//initiate track
			swellingTracks_.Add(new SwellInfo(track));
			activeTrackMask_[track] = true;
		}
	}
}
