/*
 * A drone slot, serializable for the Inspector. Its index is passed to a drone's Init, and it
 * records whether the slot is in use and by which drone type.
 */
using System;
using UnityEngine;

[Serializable]
public class DronePositionState
{
	public int index;

	public Transform transf;

	public bool isBeUsing;

	public IdDrone typeDrone;
}
