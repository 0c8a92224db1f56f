/*
 * When a collider tagged Player that has a PlayerInfo enters this trigger, the player is sent
 * dancing to danceHeight above this object.
 */
using UnityEngine;

public class EnsnarePlayerToDance : MonoBehaviour {
	public float danceHeight = 3f;

	void OnTriggerEnter(Collider c) {
		if (c.gameObject.tag == "Player") {
			PlayerInfo info = c.GetComponent<PlayerInfo>();
			if (info != null) {
				info.DanceTo(new Vector3(
					transform.position.x, transform.position.y + danceHeight,
					transform.position.z));
			}
		}
	}
}
