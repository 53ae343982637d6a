using UnityEngine;

/// <summary>
/// Lets a bullet implementation receive the sprite it should display.
/// </summary>
public interface IBulletVisualize
{
    void SetSprite(Sprite mSprite);
}
