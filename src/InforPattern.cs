/*
 * Boss pattern data: skills by type, states by integer key, an HP percentage, a state-change delay
 * and a random-order flag.
 */
using System.Collections.Generic;

public class InforPattern
{
    public Dictionary<TypeSkill, string> skillsInPattern = new Dictionary<TypeSkill, string>();
    public Dictionary<int, StateInfo> allStateInPattern = new Dictionary<int, StateInfo>();
    public float percentHP = 0;
    public float timeDelayChangeState;
    public bool isRandomState;
}
