/*
 * Chooses the unit an animation applies to: letter, word or line.
 */
using UnityEngine;

public enum AnimatePerOptions
{
	LETTER,
	WORD,
	LINE
}
