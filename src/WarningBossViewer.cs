/*
 * Holds the boss avatar renderer for the warning and swaps its sprite on request; InitConstant
 * stores the owning controller.
 */
using UnityEngine;


public class WarningBossViewer : MonoBehaviour
{
    [SerializeField]
    private SpriteRenderer sr_BossAvatar;

    WarningBossController warningBossController;

    public void InitConstant(WarningBossController warningBossController)
    {
        this.warningBossController = warningBossController;
    }

    public void SetAvatar(Sprite avatar)
    {
        sr_BossAvatar.sprite = avatar;
    }
}
