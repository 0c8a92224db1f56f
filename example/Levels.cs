// The levels, built in code where the engine would load its scenes: 0 the title, 1 the play scene,
// 2 the ending. README lists where things stand in level 1.
using UnityEngine;

public static class Levels {
	public const int COUNT = 3;

	public static void Build(int level) {
		if (level == 1) {
			BuildPlay();
			return;
		}
		MainCamera();
		if (level == 0) {
			// Scene 0 makes the restart manager.
			new GameObject("RestartManager").AddComponent<RestartManagerBehavior>();
		}
	}

	static GameObject Make(string name, float x, float y) {
		GameObject o = new GameObject(name);
		o.transform.position = new Vector3(x, y, 0);
		return o;
	}

	static GameObject Box(GameObject o, float size, bool trigger) {
		BoxCollider box = o.AddComponent<BoxCollider>();
		box.size = new Vector3(size, size, size);
		box.isTrigger = trigger;
		return o;
	}

	static GameObject MainCamera() {
		GameObject camera = new GameObject("Main Camera");
		camera.transform.position = new Vector3(0, 2, -10);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		return camera;
	}

	static void Clip(GameObject o, string clipName, float length) {
		Animation animation = o.AddComponent<Animation>();
		animation.clip = new AnimationClip { name = clipName, length = length };
		animation.AddClip(animation.clip, clipName);
	}

	static GameObject Alien(string name, float x, float y) {
		GameObject alien = Box(Make(name, x, y), 2, false);
		alien.layer = LayerMask.NameToLayer("Wakable");
		alien.AddComponent<Orbit>();
		alien.AddComponent<Wakable>();
		Clip(alien, "wake", 1);
		return alien;
	}

	static void BuildPlay() {
		GameObject camera = MainCamera();
		camera.AddComponent<FollowPlayerState>();
		camera.AddComponent<StateMachine>().initialStateName = "FollowPlayerState";
		camera.AddComponent<CameraFadeBehavior>();

		GameObject cursor = Box(Make("Cursor", 0, 2), 0.5f, true);
		cursor.AddComponent<Rigidbody>();
		cursor.AddComponent<MouseControl>();

		GameObject fish = Make("AnglerFish", 0, 20);
		fish.AddComponent<AnglerFishBehavior>();
		WakeCounterInfo counter = Make("WakeCounter", 0, 0).AddComponent<WakeCounterInfo>();
		counter.anglerFish = fish.transform;
		counter.aliensBeforeAnglerFish = 3;

		GameObject player = Box(Make("Player", 0, 2), 1, false);
		player.tag = "Player";
		player.AddComponent<Rigidbody>();
		PlayerInfo info = player.AddComponent<PlayerInfo>();
		info.mouseTarget = cursor;
		info.constrainHeight = true;
		foreach (string model in new[] { "dancer_solo_man", "dancers_waltz" }) {
			GameObject child = Make(model, 0, 2);
			child.AddComponent<Renderer>();
			child.transform.parent = player.transform;
		}
		Clip(player.transform.Find("dancers_waltz").gameObject, "embrace", 1);
		player.AddComponent<AtRestState>();
		FollowMouseState follow = player.AddComponent<FollowMouseState>();
		follow.mouseReachedStateName = "AtRestState";
		follow.objectTargetedStateName = "FollowTargetState";
		follow.acceleration = 6;
		player.AddComponent<FollowTargetState>().defaultAcceleration = 6;
		player.AddComponent<OrbitState>().wakeCounter = counter.gameObject;
		player.AddComponent<JoiningCoupleState>();
		GoToDanceState dance = player.AddComponent<GoToDanceState>();
		dance.nextStateName = "AtRestState";
		dance.maxSpeed = 3;
		dance.acceleration = 20;
		player.AddComponent<ChaseAnglerFishState>().nextStateName = "FollowMouseState";
		player.AddComponent<StateMachine>().initialStateName = "AtRestState";

		GameObject waker = Box(Make("ProximityWaker", 0, 2), 2, true);
		waker.AddComponent<Rigidbody>();
		waker.AddComponent<ProximityWakerBehavior>().countWakes = true;

		GameObject orchestra = Make("Orchestra", 0, 0);
		orchestra.tag = "Orchestra";
		OrchestraBehavior music = orchestra.AddComponent<OrchestraBehavior>();
		music.audioClips = new[] { new AudioClip(), new AudioClip(), new AudioClip(), new AudioClip() };
		music.volume = 1;
		music.swellTime = 2;
		music.destroyOnLevel = 0;
		Box(Make("MusicController", 0, 7), 2, true).AddComponent<MusicControllerBehavior>().collisionTrack = 3;

		Alien("alien1", 6, 2).GetComponent<Orbit>().horizontal = true;
		Alien("alien2", -4, 7);
		Alien("sleepyAlien", 5, 7).GetComponent<Wakable>().lightSleeper = true;
		Alien("coupleAlien", -10, 6).GetComponent<Orbit>().requiresCouple = true;
		Alien("spriteAlien", 10, 5).AddComponent<SpriteRotate>();
		GameObject woman = Alien("woman", -8, 2);
		woman.AddComponent<WomanAsleepState>();
		woman.AddComponent<WomanAwakeState>();
		woman.AddComponent<StateMachine>().initialStateName = "WomanAsleepState";

		Box(Make("DanceFloor", 14, -2), 4, true).AddComponent<EnsnarePlayerToDance>();
		Box(Make("LevelEnder", 0, 15), 2, true).AddComponent<LevelEnderBehavior>();
		BackgroundManager background = Make("Background", 0, 0).AddComponent<BackgroundManager>();
		background.backgroundPrefab = Make("background", 0, -100);
		background.depth = 20;
		background.tileWidth = background.tileHeight = 20;
		Box(Make("WorldWrapper", 0, 2), 20, true).AddComponent<WorldWrapperBehavior>();
		GameObject comet = Box(Make("comet", 3, -2), 0.5f, false);
		comet.tag = "wrappable";
		comet.AddComponent<Rigidbody>();
		comet.AddComponent<CometBehavior>();
	}
}
