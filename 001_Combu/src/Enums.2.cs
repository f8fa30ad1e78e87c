/*
 * Lists play-item events, play-item assignment modes, and local or world transform space.
 */
using UnityEngine;

public enum PLAY_ITEM_EVENTS {
	ON_START, 
	ON_FINISH
}

public enum PLAY_ITEM_ASSIGNMENT {
	PER_LETTER,
	CUSTOM
}

public enum TRANSFORM_SPACE { 
	LOCAL,
	WORLD,
}
