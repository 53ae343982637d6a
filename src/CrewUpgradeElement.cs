/*
 * Shows one drone's card on the crew screen: level images, rank badge, price text, upgrade and
 * select buttons, a notify badge and an upgrade effect. InitConstant fixes the card's catalogue
 * index and wires both buttons to call CrewController with that index. The controller then drives
 * the card through the setters, calling SetUnlockedState before InitPrice, so an unlocked drone
 * ends with its own price text and button state.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class CrewUpgradeElement : MonoBehaviour
{
	[SerializeField]
	private Button btnUpgrade;
	[SerializeField]
	private Button btnSelection;

	[SerializeField]
	private Image[] listImageLevels;
	[SerializeField]
	private ParticleSystem fxUpgradeDrone;
	[SerializeField]
	private Image imgIconChest;

	[SerializeField]
	private Image imgLevelRank;

	[SerializeField]
	private Text txtPriceAndContent;

    private int index;

    [SerializeField]
    private Image[] listImageGrayScale;

    [SerializeField]
    private GameObject objectInfomation;

    private bool isUnlocked;

    [SerializeField]
    private CanvasGroup canvasNotify;

    private CrewController controller;

    public void InitConstant(int index, Sprite sprIcon, CrewController controller)
    {
        this.index = index;
        this.controller = controller;
        imgIconChest.sprite = sprIcon;
        btnUpgrade.onClick.AddListener(OnClickBuy);
        btnSelection.onClick.AddListener(SetSelection);
    }

    public void InitProcess(int currentRank, int maxRank, int levelAtCurrentRank)
    {
        // Slots below currentRank show the last, full level sprite. Slots at or above maxRank show
        // the locker. The slot at currentRank shows the sprite for levelAtCurrentRank, and the
        // remaining slots show sprite 0. Example with five slots, currentRank 2, maxRank 4 and
        // level 1: slots 0 and 1 are full, slot 2 uses sprite 1, slot 3 uses sprite 0 and slot 4
        // is locked.
        for (int i = 0; i < listImageLevels.Length; i++)
        {
            if (i < currentRank)
            {
                listImageLevels[i].sprite = DataController.instance.dataResource.listImageLevelDrone[DataController.instance.dataResource.listImageLevelDrone.Length - 1];
                continue;
            }

            if (i >= maxRank)
            {
                listImageLevels[i].sprite = DataController.instance.dataResource.imageDroneLocker;
                continue;
            }

            if ((i == currentRank && currentRank != maxRank))
            {
                listImageLevels[i].sprite = DataController.instance.dataResource.listImageLevelDrone[levelAtCurrentRank];
                continue;
            }
            listImageLevels[i].sprite = DataController.instance.dataResource.listImageLevelDrone[0];            
        }
    }

    public void ShowFxUpgrade(int currentRank)
    {
        // currentRank picks the level image the effect sits on. Calling Stop before Play restarts
        // the effect even if the last run is still playing.
        fxUpgradeDrone.transform.position = listImageLevels[currentRank].transform.position;
        fxUpgradeDrone.Stop();
        fxUpgradeDrone.Play();
    }

    public void InitPrice(bool isMax, string price)
    {
        // A drone at rankMax cannot be upgraded with coins, so the button is disabled while the
        // text shows the open-box or maxed label.
        btnUpgrade.interactable = !isMax;
        txtPriceAndContent.text = price;
    }

    public void SetStateNotify(bool isEnoughMoney)
    {
        // Only the alpha changes; the badge is hidden, not removed.
        canvasNotify.alpha = !isEnoughMoney ? 0 : 1;
    }

    public void SetUnlockedState(bool isUnlock)
    {
        isUnlocked = isUnlock;
        objectInfomation.SetActive(isUnlock);
        // The locked label is written in both states. For an unlocked drone, CrewController then
        // calls InitPrice, which replaces it.
        txtPriceAndContent.text = Localization.Get(KeyLocalizationConfig.crew_locked.ToString());
        if (isUnlock)
        {
            for (int i = 0; i < listImageGrayScale.Length; i++)
            {
                // Clearing the material returns the image to the default UI material, undoing the
                // grayscale one.
                listImageGrayScale[i].material = null;
            }
        }
        else
        {
            Material material = DataController.instance.dataResource.matGrayScale;
            for (int i = 0; i < listImageGrayScale.Length; i++)
            {
                listImageGrayScale[i].material = material;
            }
        }
        btnUpgrade.interactable = isUnlock;
    }

    public void OnStateSelected(bool isSelectThis)
    {
        // The select sound plays only for the chosen card, and only when it is unlocked.
        if (isSelectThis && isUnlocked)
        {
            AudioAssistant.Shot("UI_Select_crew");
        }
    }

    public void SetRank(Sprite rank)
    {
        imgLevelRank.sprite = rank;
    }

    private void SetSelection()
    {
        controller.SelectDrone(index);
    }

    private void OnClickBuy()
    {
        controller.UpgradeItem(index);
    }
}
