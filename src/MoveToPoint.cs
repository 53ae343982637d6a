/*
 * Serializable PositionMove list, starting empty; isBackToStart defaults to true.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class MoveToPoint
{
    public List<PositionMove> listPoint = new List<PositionMove>();
    public bool isBackToStart = true;
}
