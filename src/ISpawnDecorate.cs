/// <summary>
/// Decoration spawner bound to the scene controller, with listener setup, per-frame update and
/// spawn.
/// </summary>
public interface ISpawnDecorate
{
    void Init(ScenePlayController scenePlayController);
    void AddListener();
    void UpdateFrame();
    void Spawn();
}
