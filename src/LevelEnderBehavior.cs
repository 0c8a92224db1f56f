/*
 * Ends the level when the player enters this trigger, which follows the player's x and z at a
 * fixed height. After a fade and a delay it loads scene index 2.
 */
using UnityEngine;
using System.Collections;
using System;

public class LevelEnderBehavior : MonoBehaviour {
	const string NO_PLAYER_MSG = "Player object not found";

	public float height = 15.0f;
	public float levelEndDelay = 2.0f;

	Transform player_;
	
	// Use this for initialization.
	void Start() {
		GameObject player = GameObject.Find("Player");
		if (player == null) {
			throw new Exception(NO_PLAYER_MSG);
		}
		player_ = player.transform;
	}
	
	// Update is called once per frame
	void Update () {
		transform.position = new Vector3(
			player_.position.x, height, player_.position.z);
	}

	void OnTriggerEnter(Collider c) {
		// Any collider entering the trigger detaches the Orchestra object, player or not.
		GameObject music = GameObject.FindWithTag("Orchestra");
		music.transform.parent = null;

		// Check for player.
		if (c.gameObject == player_.gameObject) {
			Camera.main.SendMessage("fadeOut");
			// PauseAndLoad waits levelEndDelay seconds before loading the ending.
			StartCoroutine(PauseAndLoad(levelEndDelay));
		}
	}

	IEnumerator PauseAndLoad(float seconds) {
		yield return new WaitForSeconds(seconds);
		
		// Go to ending.
		Application.LoadLevel(2);
	}
}
