using UnityEngine;

/// <summary>
/// The woman's first state: once her Wakable no longer sleeps it hands on to the awake state.
/// </summary>
public class WomanAsleepState : State {
	public string awakeStateName = "WomanAwakeState";
	
	Wakable wakable_;
	State awakeState_;
	
	void Awake() {
		wakable_ = GetComponent<Wakable>();
		awakeState_ = GetStateByName(awakeStateName);
	}
	
	public override void Enter() {}
	
	public override void Exit() {}
	
	public override State Transition() {
		return wakable_.sleeping ? null : awakeState_;
	}
	
	public override void Input() {}
}
