/*
 * Loop modes: a plain loop or a reversing loop, implicitly 0 and 1.
 */
using UnityEngine;

public enum LOOP_TYPE
{
	LOOP,
	LOOP_REVERSE
}
