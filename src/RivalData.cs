/*
 * One rival on the ladder: its score, a pending change that is added later, and flags for boss,
 * beaten and shown. Sorting puts higher scores first and the boss ahead on a tie.
 */
using System;

public class RivalData : IComparable<RivalData>
{
    public string Name;
    public int Score;
    public int ScoreChange;
    public int IdSprite;
    public bool IsBoss;
    public bool played;
    public bool isAppear;

    public bool IsHasChange
    {
        get { return ScoreChange != 0; }
    }

    public void UpdateScoreFromScoreChange()
    {
        Score += ScoreChange;
        ScoreChange = 0;
    }

    public int CompareTo(RivalData other)
    {
        if (other.Score != Score)
        {
            return other.Score.CompareTo(Score);
        }
        return other.IsBoss.CompareTo(IsBoss);
    }
}
