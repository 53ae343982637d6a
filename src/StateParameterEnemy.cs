/// <summary>
/// Per-life flags of an enemy, cleared each time it spawns.
/// </summary>
public class StateParameterEnemy
{
    public bool playedSound;
    public bool isDie;

    public void Init(AbsEnemyController enemyController)
    {
        playedSound = false;
        isDie = false;
    }
}
