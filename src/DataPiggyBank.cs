using System;

/// <summary>
/// One piggy-bank tier. The gain fields are how much of each currency spent fills one percent;
/// the multiple tables scale that cost by player level (level 1 reads entry 0, levels past the
/// end read the last entry, an empty table gives 1).
/// </summary>
[Serializable]
public class DataPiggyBank
{
    public int levelUnlock;
    public float cooldown;
    public float gemValue;

    public float gemGain1percent;
    public float goldGain1Percent;
    public float fuelGain1Percent;
    public float goldCashGain1percent;

    public float[] diamondMultiples;
    public float[] coinMultiples;
    public float[] fuelRewardMultiples;
    public float[] goldCashRewardMultiples;

    public float GetDiamondMultiple(int playerLevel)
    {
        return GetMultiple(diamondMultiples, playerLevel);
    }

    public float GetCoinMultiple(int playerLevel)
    {
        return GetMultiple(coinMultiples, playerLevel);
    }

    public float GetFuelRewardMultiple(int playerLevel)
    {
        return GetMultiple(fuelRewardMultiples, playerLevel);
    }

    public float GetGoldCashRewardMultiple(int playerLevel)
    {
        return GetMultiple(goldCashRewardMultiples, playerLevel);
    }

    private float GetMultiple(float[] multiples, int playerLevel)
    {
        if (multiples == null || multiples.Length == 0)
        {
            return 1f;
        }

        int index = Math.Max(0, Math.Min(playerLevel - 1, multiples.Length - 1));
        return multiples[index];
    }
}
