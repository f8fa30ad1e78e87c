/*
 * Axis along which text is laid out: horizontal or vertical.
 */
using UnityEngine;

public enum TextDisplayAxis
{
	HORIZONTAL,
	VERTICAL
};
