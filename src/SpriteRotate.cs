/*
 * Turns this object to face the main camera each LateUpdate, and freezes any rigidbody rotation.
 */
using UnityEngine;

class SpriteRotate : MonoBehaviour {
	Transform target_;

	void Start() {
		target_ = Camera.main.transform;
		if (rigidbody) {
			rigidbody.freezeRotation = true;
		}
	}

	void LateUpdate() {
		transform.LookAt(target_);
	}
}
