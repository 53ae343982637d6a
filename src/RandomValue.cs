/*
 * Serializable range whose GetValue returns a random float from min to max, with both ends
 * included.
 */
using UnityEngine;
using System;

[Serializable]
public class RandomValue {
	public float min, max;

	public float GetValue(){
		return UnityEngine.Random.Range (min, max);
	}
}
