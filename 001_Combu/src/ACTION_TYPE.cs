/// <summary>
/// Action kinds: an animation sequence, fixed at zero, or a break.
/// </summary>
public enum ACTION_TYPE
{
	ANIM_SEQUENCE = 0,
	BREAK
}
