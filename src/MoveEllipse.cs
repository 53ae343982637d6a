/*
 * Serializable ellipse settings: X and Y radii, round count, direction.
 */
using System;

[Serializable]
public class MoveEllipse
{
    public float radiusX = 1f;
    public float radiusY = 1f;
    public int numberRound = 1;
    public bool isClockwise = true;
}
