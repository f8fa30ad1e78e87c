/*
 * Declares object anchor positions, particle effect types, actions taken on finish, and target
 * colours, all with explicit values counting up from zero.
 */
using UnityEngine;

public enum OBJ_POS { 
	CENTER = 0,
	TOP_LEFT = 1,
	TOP_RIGHT = 2,
	BOTTOM_RIGHT = 3,
	BOTTOM_LEFT = 4,
}

public enum  PARTICLE_EFFECT_TYPE { 
	SHURIKEN = 0,
	LEGACY = 1,
}

public enum ON_FINISH_ACTION { 
	NONE = 0,
	DISABLE_OBJECT = 1,
	DESTROY_OBJECT = 2,
	RESET_ANIMATION = 3,
}

public enum  TARGET_COLOUR{ 
	BLUE = 0,
	GREEN = 1,
	RED = 2
}
