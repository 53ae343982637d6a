using Spine.Unity;
using UnityEngine;

/// <summary>
/// Result panel of a drone chest: shows the drone whose id ResultCollection holds, with its name,
/// picture and rank cap, and plays the chest opening on the open button. The view reveals the
/// drone on the animation's "open" event.
/// </summary>
public class OpenChestController : AbsExtraScreenController
{
    [SpineAnimation] [SerializeField] private string animIdle = "idle";
    [SpineAnimation] [SerializeField] private string animOpen = "open";
    [SpineAnimation] [SerializeField] private string animOpened = "opened";

    private OpenChestView view;

    public override void InitConstant()
    {
        base.InitConstant();
        view = GetComponent<OpenChestView>();
        view.InitConstant(this, dataController.dataResource.listDroneBigSize);
        InitState();
    }

    public override void InitState()
    {
        base.InitState();
        int idDrone = ResultCollection.Instance.idDroneOpenned;
        int indexDrone = DataConfig.HASH_ID_DRONE[idDrone];
        ShopDataDrone droneData = dataController.dataInput.listDataDrone[indexDrone];
        DroneInventory droneInventory = dataController.UserProfile.GetDataDrone(idDrone);

        view.InitState();
        view.SetNameDroneOpen(droneData.nameItem);
        view.SetSpriteDrone(dataController.dataResource.listDroneBigSize[indexDrone]);
        view.SetRankMaxDrone(dataController.dataResource.listRankDrone[droneInventory.rankMax - 1]);
        view.PlayAnimation(animIdle, true);
    }

    public void OpenChest()
    {
        view.PlayAnimation(animOpen, false);
        view.AddAnimation(animOpened, true);
    }
}
