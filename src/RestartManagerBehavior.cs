using UnityEngine;

public class RestartManagerBehavior : MonoBehaviour {
	void Awake() {
		DontDestroyOnLoad(gameObject);
	}

	// Update is called once per frame
	void Update () {
		// Destroys itself first so the kept-alive copy does not pile up when scene 0 reloads and
		// makes a new one.
		if (Input.GetKeyDown(KeyCode.Escape)) {
			Destroy(this.gameObject);
			Application.LoadLevel(0);
		}
	}
}
