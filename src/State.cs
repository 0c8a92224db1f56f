/*
 * Base for states run by StateMachine. StateMachine calls Enter and Exit around switches,
 * Transition each frame, where null means stay, and then Input. GetStateByName looks up a
 * component by type name on a game object. It throws if none is found or it isn't a State.
 */
using UnityEngine;
using System;

public abstract class State : NoUpdateMB {
	const string NULL_STATE_MSG = "State must be specified";
	const string INVALID_STATE_TYPE_MSG = "Specified state is not of type State";

	public abstract void Enter();
	public abstract void Exit();
	public abstract State Transition();
	public abstract void Input();
	
	public State GetStateByName(string stateName) {
		return GetStateByName(stateName, gameObject);
	}
	
	public static State GetStateByName(string stateName, GameObject parent) {
		Component state = parent.GetComponent(stateName);
		if (state == null) {
			throw new NullReferenceException(parent + ": " + NULL_STATE_MSG);
		}
		
		State stateComponent = null;
		if (state is State) {
			stateComponent = (State)state;
		} else {
			throw new InvalidCastException(INVALID_STATE_TYPE_MSG);
		}
		
		return stateComponent;
	}
}
