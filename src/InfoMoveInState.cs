/*
 * Movement settings for a state: a speed, a movement type, and point or ellipse data that the
 * inspector shows only for the matching type.
 */
using Sirenix.OdinInspector;
using UnityEngine;

public class InfoMoveInState
{
    public float speedMove;
    public TypeMoveBossH typeMove;
    [ShowIf("typeMove", TypeMoveBossH.MoveToPoint)]
    public MoveToPoint moveToPoint;
    [ShowIf("typeMove", TypeMoveBossH.MoveElip)]
    public MoveEllipse moveEllipse;



}
