/*
 * Serialized data of one boss level: name, sprite id, score, coin, gem and rival-pass rewards,
 * zone, and a pattern string that GetPattern returns as it is.
 */
using System;

[Serializable]
public class LevelBossData
{
    public string nameBoss;
    public int idSpriteBoss;
    public int bossScore;
    public long coinReward;
    public int gemReward;
    public int expRivalPass;
    public TypeZone typeZone;
    public string pattern;

    public string GetPattern()
    {
        return pattern;
    }
}
