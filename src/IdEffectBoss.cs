/// <summary>
/// Boss effect ids; FX_SHIELD is the only member, with value 0.
/// </summary>
public enum IdEffectBoss
{
    FX_SHIELD
}
