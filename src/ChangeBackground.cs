/*
 * Reuses ScrollBackground unchanged and declares no members of its own.
 */
using UnityEngine;

public class ChangeBackground : ScrollBackground {
		
}
