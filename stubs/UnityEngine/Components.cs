// A plain stand-in for the Unity engine (not the engine itself): the camera, animation, sound and
// drawing components that the game's scripts and the example call. Nothing is rendered or played.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	// A perspective camera that looks along +z.
	public class Camera : Component {
		public float fieldOfView = 60;

		// The camera tagged MainCamera.
		public static Camera main {
			get {
				GameObject o = GameObject.FindWithTag("MainCamera");
				return o == null ? null : o.GetComponent<Camera>();
			}
		}

		// Screen pixels (0, 0 at the bottom left) and a depth in front of the camera to the world.
		public Vector3 ScreenToWorldPoint(Vector3 p) {
			float halfHeight = p.z * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
			float halfWidth = halfHeight * Screen.width / Screen.height;
			Vector3 c = transform.position;
			return new Vector3(
				c.x + (2 * p.x / Screen.width - 1) * halfWidth,
				c.y + (2 * p.y / Screen.height - 1) * halfHeight,
				c.z + p.z);
		}
	}

	public static class Screen {
		public static int width = 800;
		public static int height = 600;
	}

	public class AnimationClip : Object {
		public float length;
	}

	public class AnimationState {
		public float time, speed = 1, length;
		public bool enabled;
	}

	// A clip plays for its length at its state's speed, then stops and rewinds.
	public class Animation : Component {
		public AnimationClip clip;
		readonly Dictionary<string, AnimationState> states_ = new Dictionary<string, AnimationState>();

		public AnimationState this[string clipName] { get { return states_[clipName]; } }

		public void AddClip(AnimationClip newClip, string clipName) {
			states_[clipName] = new AnimationState { length = newClip.length };
		}

		public void Play() {
			Play(clip.name);
		}

		public void Play(string clipName) {
			states_[clipName].enabled = true;
		}

		public bool IsPlaying(string clipName) {
			return states_[clipName].enabled;
		}

		public void Stop() {
			foreach (AnimationState s in states_.Values) {
				s.enabled = false;
				s.time = 0;
			}
		}

		internal void Advance(float deltaTime) {
			foreach (AnimationState s in states_.Values) {
				if (s.enabled && s.speed != 0) {
					s.time += deltaTime * s.speed;
					if (s.time >= s.length) {
						s.enabled = false;
						s.time = 0;
					}
				}
			}
		}
	}

	public class AudioClip : Object {}

	public class AudioSource : Component {
		public AudioClip clip;
		public bool loop;
		public float volume = 1;
	}

	public class Renderer : Component {
		public bool enabled = true;
	}

	public class Texture : Object {}

	public class Texture2D : Texture {
		public static Texture2D whiteTexture { get { return new Texture2D(); } }
	}

	public static class GUI {
		public static Color color;

		public static void DrawTexture(Rect position, Texture image) {}
	}
}
