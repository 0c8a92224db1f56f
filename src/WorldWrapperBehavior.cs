/*
 * Keeps a trigger volume centered on the camera in x and y. Objects tagged wrappable that leave it
 * are moved to the opposite side, and comets get a new random direction.
 */
using UnityEngine;

public class WorldWrapperBehavior : MonoBehaviour {
	Transform camera_;

	void Awake() {
		camera_ = GameObject.FindWithTag("MainCamera").transform;
		transform.position = new Vector3(
			camera_.position.x, camera_.position.y, 0.0f);
	}
	
	void Update() {
		transform.position = new Vector3(
			camera_.position.x, camera_.position.y, 0.0f);
		Debug.DrawRay(Vector3.zero, transform.position, Color.blue);
	}
	
	void OnTriggerExit(Collider c) {
		if (c.tag != null && c.tag == "wrappable") {
			// The Vector2 casts drop z, so only the x and y offset from the wrapper's center is
			// used.
			Vector3 r = (Vector2)c.transform.position - (Vector2)transform.position;
			Vector3 extent = collider.bounds.extents;
			
			Vector3 shift = Vector3.zero;

			// Randomize comet direction.
			CometBehavior comet = c.GetComponent<CometBehavior>();
			if (comet != null) {
				comet.RandomizeDirection();
			}

			// For example, with width 40 and extent 20, an exit at r.x 21 shifts by -40, so the
			// object reappears at -19 just inside the far edge.
			if (r.x > extent.x) {
				shift += new Vector3(-collider.bounds.size.x, 0.0f, 0.0f);
			} else if (r.x < -extent.x) {
				shift += new Vector3(collider.bounds.size.x, 0.0f, 0.0f);
			}
			
			if (r.y > extent.y) {
				shift += new Vector3(0.0f, -collider.bounds.size.y, 0.0f);
			} else if (r.y < -extent.y) {
				shift += new Vector3(0.0f, collider.bounds.size.y, 0.0f);
			}
			
			c.transform.position += shift;
		} else {
			Debug.Log(c.tag + " != wrappable");
		}
	}
}
