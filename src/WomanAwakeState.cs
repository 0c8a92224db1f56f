/*
 * A state that hands control to the player as soon as it is entered. It marks the player's
 * PlayerInfo as Joining, moves the player here, and destroys this object.
 */
using UnityEngine;
using System;

public class WomanAwakeState : State {
	const string NO_PLAYER_MSG = "Player object could not be found";
	const string NO_PLAYER_INFO_MSG = "Player object must have PlayerInfo component";

	Transform player_;

	/// <summary>
	/// Throws at load if no object named Player exists, so Enter can rely on player_.
	/// </summary>
	void Awake() {
		GameObject player = GameObject.Find("Player");
		if (player == null) {
			throw new Exception(NO_PLAYER_MSG);
		}
		player_ = player.transform;
	}

	public override void Enter() {
		if (player_ == null) {
			return;
		}

		PlayerInfo info = player_.GetComponent<PlayerInfo>();
		if (info == null) {
			throw new Exception(NO_PLAYER_INFO_MSG);
		}
		info.Joining = true;

		player_.transform.position = transform.position;
		UnityEngine.Object.Destroy(this.gameObject);
	}

	public override void Exit() {}

	public override State Transition() {
		// This state never asks to change, since Enter already destroys it.
		return null;
	}

	public override void Input() {}
}
