using UnityEngine;

/// <summary>
/// A sleeping alien. Woken is the share of the wake done, shown by holding the alien's own wake
/// animation (its default clip) at that share of its length.
/// </summary>
public class Wakable : MonoBehaviour {
	public bool lightSleeper;
	public bool sleeping = true;
	public float speedBoost = 3;
	public float boostDuration = 5; //in seconds
	
	private bool targeted_;
	private float woken_;
	
	public bool Targeted {
		get {
			return targeted_;
		}
		set {
			targeted_ = value;
		}
	}
	
	public float Woken {
		get {
			return woken_;
		}
		set {
			woken_ = value;
			if (animation != null) {
				AnimationState wake = animation[animation.clip.name];
				wake.speed = 0;
				wake.time = woken_ * wake.length;
				animation.Play();
			}
		}
	}
	
	public void StopAnimating(){
		if (animation != null) {
			animation.Stop();
		}
	}
}
