using UnityEngine;

/// <summary>
/// On the "fadeOut" message the screen fades to black over fadeTime seconds.
/// </summary>
public class CameraFadeBehavior : MonoBehaviour {
	public float fadeTime = 1.0f; //in seconds
	
	bool fading_;
	float fadeStart_;
	
	// 0 is clear, 1 is black.
	public float Alpha {
		get {
			return fading_ ? Mathf.Clamp01((Time.time - fadeStart_) / fadeTime) : 0;
		}
	}
	
	void fadeOut() {
		fading_ = true;
		fadeStart_ = Time.time;
	}
	
	void OnGUI() {
		if (fading_) {
			GUI.color = new Color(0, 0, 0, Alpha);
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Texture2D.whiteTexture);
		}
	}
}
