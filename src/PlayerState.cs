/*
 * Base for player states, giving them the PlayerInfo on their own GameObject, throwing instead of
 * returning null.
 */
using UnityEngine;
using System;

public abstract class PlayerState : State {
	private const string NO_PLAYER_INFO_MSG = "Parent must have Player Info component";
	
	protected PlayerInfo GetPlayerInfo(){
		PlayerInfo playerInfo = gameObject.GetComponent<PlayerInfo>();
		
		if (playerInfo == null){
			throw new NullReferenceException(NO_PLAYER_INFO_MSG);
		}
		
		return playerInfo;
	}
}
