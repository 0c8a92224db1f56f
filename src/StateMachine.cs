using UnityEngine;

public class StateMachine : MonoBehaviour {
	public string initialStateName;
	
	State initialState_;
	State state_;

	// Use this for initialization
	void Start () {
		initialState_ = State.GetStateByName(initialStateName, gameObject);
		state_ = initialState_;
		state_.Enter();
	}
	
	// Update is called once per frame
	void Update () {
		if (state_ == null) {
			return;
		}

		State nextState = state_.Transition();
		if (nextState != null) {
			state_.Exit();
			state_ = nextState;
			state_.Enter();
		}

		state_.Input();
	}
}
