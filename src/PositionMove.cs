/*
 * Serializable holder for one Vector2 offset, editable in Unity's inspector.
 */
using System;
using UnityEngine;

[Serializable]
public class PositionMove
{
    [Header("Offset from the boss's stand position")]
    public Vector2 position;
}
