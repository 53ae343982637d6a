using UnityEngine;

/// <summary>
/// Chooses the bonus level of each fever pick-up: FEVER1 and FEVER2 take turns, starting with
/// FEVER1, once the player's level has unlocked the FEVER2 pick-up; before that, or on a ship
/// without the FEVER2 dragon, it is always FEVER1.
/// </summary>
public class FeverSpawnController : MonoBehaviour
{
    private ScenePlayController scenePlayController;
    private IdBonusLevel bonusLevelNext;

    public void Init(ScenePlayController scenePlayController)
    {
        this.scenePlayController = scenePlayController;
        bonusLevelNext = IdBonusLevel.FEVER1;
    }

    public IdBonusLevel RequestSpawn()
    {
        if (scenePlayController.shipController.dragonFever2Controller == null
            || !DataController.instance.UserProfile.IsThisPickUpUnlocked(PickUpCollection.PIRATE))
        {
            return IdBonusLevel.FEVER1;
        }

        IdBonusLevel bonusLevel = bonusLevelNext;
        bonusLevelNext = bonusLevel == IdBonusLevel.FEVER1 ? IdBonusLevel.FEVER2 : IdBonusLevel.FEVER1;
        return bonusLevel;
    }
}
