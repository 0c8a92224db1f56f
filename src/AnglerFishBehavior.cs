using UnityEngine;

/// <summary>
/// Waits until enough aliens are woken; then it lures the player, who chases it.
/// </summary>
public class AnglerFishBehavior : MonoBehaviour {
	bool waiting_ = true;
	
	public bool Waiting {
		get {
			return waiting_;
		}
		set {
			waiting_ = value;
			// Handing the fish to the player again changes nothing.
			if (!waiting_) {
				GameObject.Find("Player").GetComponent<PlayerInfo>().AnglerFish = transform;
			}
		}
	}
}
