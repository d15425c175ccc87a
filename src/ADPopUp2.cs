/*
 * Two enums: an appearance mode (Scale or Move) and an anchor side, where None means no side.
 */
using UnityEngine;

public enum Appearance
{
	Scale,
	Move
}
public enum Anchor
{
	Right,
	Left,
	Top,
	Bottom,
	None
}
