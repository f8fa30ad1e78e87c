/*
 * Chooses whether timing follows game time or real time.
 */
using UnityEngine;

public enum AnimationTime
{
	GAME_TIME,
	REAL_TIME
}
