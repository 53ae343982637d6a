using System;

/// <summary>
/// One level of a collection mission: how many mission items the player must collect.
/// </summary>
[Serializable]
public class MissionData
{
    public int amountNeeded;
}
