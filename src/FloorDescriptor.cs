/*
 * Holds one internal achievement id string for a floor.
 */
using UnityEngine;

public class FloorDescriptor
{
	internal string achievmentId;
}
