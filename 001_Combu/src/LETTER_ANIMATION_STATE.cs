/*
 * Animation states a letter can be in: playing, stopped or waiting.
 */
using UnityEngine;

public enum LETTER_ANIMATION_STATE
{
	PLAYING,
	STOPPED,
	WAITING
}
