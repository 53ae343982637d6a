/*
 * Stores one level's experience requirement and its rewards as a Unity asset, and picks the first
 * job reward whose quantity is nonzero.
 */
using System;


using UnityEngine;



[Serializable]

public class UserExp : ScriptableObject

{

	public int expRequire;

	public LevelUpRewardType typeRewardBonus;

	public int idBonusUnlock;

	public JobBasicReward[] jobReward;

	public FactionRewardFollowLevel[] factorJobDataRewardFollowLevel;



	public JobBasicReward GetAvailableReward()
	{
		for (int i = 0; i < jobReward.Length; i++)
		{
			if (jobReward[i].quantity != 0)
			{
				return jobReward[i];
			}
		}
		// When every quantity is zero, the first entry is returned anyway.
		return jobReward[0];
	}
}
