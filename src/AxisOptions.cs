/*
 * Declares three axis choices as enum values: both, horizontal and vertical.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public enum AxisOptions
{
	Both,
	Horizontal,
	Vertical
}
