// A plain stand-in for the Unity engine (not the engine itself): bodies that move by their
// velocity, box colliders without rotation or scale, and a ray cast against their bounds. No
// gravity, drag or collision response.
using System;

namespace UnityEngine {
	public class Rigidbody : Component {
		public Vector3 velocity;
		public bool freezeRotation;

		public Vector3 position {
			get { return transform.position; }
			set { transform.position = value; }
		}

		// A unit mass: the force changes the velocity at once, for this frame's time.
		public void AddForce(Vector3 force) {
			velocity += force * Time.deltaTime;
		}
	}

	public abstract class Collider : Component {
		public bool isTrigger;

		public abstract Bounds bounds { get; }
	}

	public class BoxCollider : Collider {
		public Vector3 size = new Vector3(1, 1, 1);

		public override Bounds bounds { get { return new Bounds(transform.position, size); } }
	}

	public struct RaycastHit {
		public Collider collider;
	}

	public static class Physics {
		// The nearest collider, on a layer of layerMask, that the ray meets within maxDistance.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) {
			hitInfo = new RaycastHit();
			float nearest = maxDistance;
			foreach (Collider c in Engine.All<Collider>()) {
				if ((layerMask & (1 << c.gameObject.layer)) == 0) {
					continue;
				}
				Bounds b = c.bounds;
				float near = 0, far = nearest;
				for (int i = 0; i < 3 && near <= far; i++) {
					if (Math.Abs(direction[i]) < 1e-9f) {
						if (origin[i] < b.min[i] || origin[i] > b.max[i]) {
							near = far + 1;
						}
						continue;
					}
					float t1 = (b.min[i] - origin[i]) / direction[i], t2 = (b.max[i] - origin[i]) / direction[i];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near <= far) {
					nearest = near;
					hitInfo.collider = c;
				}
			}
			return hitInfo.collider != null;
		}
	}

	public static class LayerMask {
		static readonly string[] LAYERS = { "Default", "", "", "", "", "", "", "", "Wakable" };

		public static int NameToLayer(string layerName) {
			return Array.IndexOf(LAYERS, layerName);
		}
	}
}
