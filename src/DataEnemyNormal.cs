using System;

/// <summary>
/// Data of the normal enemies of the play scene.
/// </summary>
[Serializable]
public class DataEnemyNormal
{
}
