using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the example's levels on the stand-in's loop, as the example's start does.
static class Play {
	public static void Level(int level) {
		Engine.Start(Levels.Build, level);
		Run(1);
	}

	public static void Run(int frames) {
		for (int i = 0; i < frames; i++) {
			Engine.Frame();
		}
	}

	// Runs frames until done, at most the given number.
	public static void Until(Func<bool> done, int most) {
		bool ok = done();
		for (int i = 0; i < most && !ok; i++) {
			Engine.Frame();
			ok = done();
		}
		Assert.True(ok);
	}

	public static GameObject Player { get { return GameObject.Find("Player"); } }
	public static PlayerInfo Info { get { return Player.GetComponent<PlayerInfo>(); } }
	public static Vector3 Camera { get { return UnityEngine.Camera.main.transform.position; } }

	public static float[] Volumes() {
		return UnityEngine.Object.FindObjectsOfType<AudioSource>().Select(a => a.volume).ToArray();
	}

	// Puts the mouse over the point (x, y, 0) as the camera stands now.
	public static void Aim(float x, float y) {
		float pixels = Screen.height / 2 / (-Camera.z * (float)Math.Tan(UnityEngine.Camera.main.fieldOfView * Mathf.Deg2Rad / 2));
		Input.mousePosition = new Vector3(Screen.width / 2 + (x - Camera.x) * pixels, Screen.height / 2 + (y - Camera.y) * pixels, 0);
	}

	// Aims at the object, presses and holds for the frames.
	public static void Press(string name, int frames) {
		Vector3 p = GameObject.Find(name).transform.position;
		Aim(p.x, p.y);
		Input.SetMouseButton(true);
		Run(frames);
	}
}
