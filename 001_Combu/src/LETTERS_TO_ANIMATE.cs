/*
 * Chooses which letters animate: all, first or last by text, word or line, a custom set, or a
 * chosen word or line.
 */
using UnityEngine;

public enum LETTERS_TO_ANIMATE
{
	ALL_LETTERS,
	FIRST_LETTER,
	FIRST_LETTER_WORDS,
	FIRST_LETTER_LINES,
	LAST_LETTER,
	LAST_LETTER_WORDS,
	LAST_LETTER_LINES,
	CUSTOM,
	FIRST_WORD,
	LAST_WORD,
	NTH_WORD,
	FIRST_LINE,
	LAST_LINE,
	NTH_LINE
}
