/*
 * Drives the boss's Spine skeleton: Init sets the normal skin and loops the idle animation on
 * track 0, ChangeSkin swaps the skin, and Shoot plays one of the shoot animations on a chosen
 * track.
 */
using Spine.Unity;
using UnityEngine;

public class BossAniController : MonoBehaviour
{
    public SkeletonAnimation skeletonAnimation;

    [SpineSkin]
    public string skinNormal;

    [SpineAnimation]
    public string animIdle;

    [SpineAnimation]
    public string[] listAnimShoot;

    public void Init()
    {
        // Empty names are skipped, so a boss without these set keeps the skeleton's current skin
        // and animation.
        if (!string.IsNullOrEmpty(skinNormal))
        {
            ChangeSkin(skinNormal);
        }

        if (!string.IsNullOrEmpty(animIdle))
        {
            skeletonAnimation.AnimationState.SetAnimation(0, animIdle, true);
        }
    }

    public void ChangeSkin(string skinName)
    {
        if (string.IsNullOrEmpty(skinName))
        {
            return;
        }
        skeletonAnimation.Skeleton.SetSkin(skinName);
    }

    /// <summary>
    /// Plays shoot animation number indexAnim of listAnimShoot on the given track; an index past the
    /// list plays nothing.
    /// </summary>
    public void Shoot(int trackIndex, int indexAnim, bool loop)
    {
        if (listAnimShoot == null || indexAnim < 0 || indexAnim >= listAnimShoot.Length)
        {
            return;
        }
        // SetAnimation replaces whatever plays on that track. Using a track other than 0 leaves
        // the idle loop running on track 0.
        skeletonAnimation.AnimationState.SetAnimation(trackIndex, listAnimShoot[indexAnim], loop);
    }
}
