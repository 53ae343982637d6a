using UnityEngine;

/// <summary>
/// Visual parts of an enemy: body sprite, headlight sprite, and an HP bar whose fill is scaled on
/// x by the remaining share of HP.
/// </summary>
public class PublicInfoEnemy : MonoBehaviour
{
    [SerializeField] private SpriteRenderer spriteBody;
    [SerializeField] private SpriteRenderer spriteHeadLight;
    public Transform fillHP;
    public Transform tranPositionEffect;

    private Vector3 scaleFillFull;

    /// <summary>
    /// Runs once per pooled instance, before the first Init.
    /// </summary>
    public void InitFirst()
    {
        scaleFillFull = fillHP.localScale;
    }

    public void Init()
    {
        fillHP.localScale = scaleFillFull;
    }

    public void SetSprite(Sprite sprite)
    {
        spriteBody.sprite = sprite;
    }

    public void SetHeadLight(Sprite sprite)
    {
        spriteHeadLight.sprite = sprite;
    }

    /// <summary>
    /// Negative hp shows an empty bar.
    /// </summary>
    public void SetHP(float max, float hp)
    {
        float ratio = max > 0 ? Mathf.Clamp01(hp / max) : 0;
        Vector3 scale = scaleFillFull;
        scale.x = scaleFillFull.x * ratio;
        fillHP.localScale = scale;
    }
}
