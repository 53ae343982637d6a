/// <summary>
/// Damage entry point; canSpawnItem is true when callers omit it.
/// </summary>
public interface IHealth
{
    void HP(float damage, bool canSpawnItem = true);
}
