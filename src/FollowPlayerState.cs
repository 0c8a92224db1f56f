using UnityEngine;

/// <summary>
/// Camera state. Until stopped, the camera follows the player in x and y and keeps its own z.
/// </summary>
public class FollowPlayerState : State {
	public bool stop;
	
	Transform player_;
	
	void Awake() {
		player_ = GameObject.Find("Player").transform;
	}
	
	public override void Enter() {}
	
	public override void Exit() {}
	
	public override State Transition() {
		return null;
	}
	
	public override void Input() {
		if (stop) {
			return;
		}
		transform.position = new Vector3(
			player_.position.x, player_.position.y, transform.position.z);
	}
}
