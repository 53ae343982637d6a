/*
 * Serializable state data holding skill slots, a move flag and moves; both lists start empty.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class StateInfo
{
    public List<SlotSkill> listSkills = new List<SlotSkill>();
    public bool isHasMove;
    public List<InfoMoveInState> movesInState = new List<InfoMoveInState>();
}
