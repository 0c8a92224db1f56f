using UnityEngine;

/// <summary>
/// Drifts at speed along a random direction in the z = 0 plane; a wrap gives it a new one.
/// </summary>
public class CometBehavior : MonoBehaviour {
	public float speed = 2; //in world units per second
	
	void Start() {
		RandomizeDirection();
	}
	
	public void RandomizeDirection() {
		rigidbody.velocity = General.RandomUnitVectorAroundAxis(Vector3.forward) * speed;
	}
}
