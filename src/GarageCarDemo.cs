/*
 * Garage preview of a car as a Spine UI skeleton plus gun sets. InitConstant loads the car's
 * animation asset and prepares every gun set. SetCurrentGunSet shows only the chosen set and
 * stores it, and InitStateGun forwards to that stored set, so it needs an earlier SetCurrentGunSet
 * call.
 */
using Spine.Unity;
using UnityEngine;

public class GarageCarDemo : MonoBehaviour
{
    [SerializeField]
    private SkeletonGraphic skeletonGraphic;
    [SerializeField]
    private CarSlotGunSet[] listGunSet;
    private CarSlotGunSet currentGunSet;

    [SerializeField]
    private GameObject objGunPanel;

    public void InitConstant(int indexCar)
    {
        skeletonGraphic.skeletonDataAsset = DataController.instance.dataResource.listCarUIAnim[indexCar];
        for (int i = 0; i < listGunSet.Length; i++)
        {
            listGunSet[i].InitConstant();
        }
    }

    public void InitFirstTimeStateSkin(int currentSkin)
    {
        skeletonGraphic.initialSkinName = StringHelper.CAR_SKIN_NAME[currentSkin];
        // Rebuilds the skeleton so the new initial skin and the asset chosen in InitConstant take
        // effect; InitStateSkin instead swaps the skin on the existing skeleton.
        skeletonGraphic.Initialize(true);
    }

    public void SetStateUnlock(bool isUnlock)
    {
        objGunPanel.SetActive(isUnlock);
    }

    public void SetCurrentGunSet(int index)
    {
        currentGunSet = listGunSet[index];
        for (int i = 0; i < listGunSet.Length; i++)
        {
            listGunSet[i].gameObject.SetActive(i == index);
        }
    }

    public void InitStateSkin(int currentSkin)
    {
        skeletonGraphic.Skeleton.SetSkin(StringHelper.CAR_SKIN_NAME[currentSkin]);
    }

    public void InitStateGun(IdWeapon idMainGun, IdWeapon idSideGun, int levelSideGun,
                                                    int amountBulletMainGun, int amountBulletSideGun, ShowAnimGun anim)
    {
        currentGunSet.InitStateGun(idMainGun, idSideGun, levelSideGun,amountBulletMainGun, amountBulletSideGun, anim);
    }

}
