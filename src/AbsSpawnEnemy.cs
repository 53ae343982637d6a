/// <summary>
/// Base enemy spawner that keeps the scene controller passed to Init. Spawn returns null unless a
/// subclass overrides it.
/// </summary>
public class AbsSpawnEnemy
{
    public ScenePlayController scenePlayController;

    protected AbsSpawnEnemy()
    {
    }

    public virtual void Init(ScenePlayController scenePlayController)
    {
        this.scenePlayController = scenePlayController;
    }

    public virtual AbsEnemyController Spawn()
    {
        return null;
    }

}
