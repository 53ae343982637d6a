/*
 * Shows one day of a daily-login reward strip: day label, reward count, reward icon, a rewarded
 * marker with its background, and a highlight. Init stores the item's index and its
 * DailyLoginController. Each setter changes only its own visuals, so the caller decides the state
 * and the order of calls.
 */
using UnityEngine;
using UnityEngine.UI;

public class DailyItem : MonoBehaviour
{
	private const string DAY_COUNT = "Day {0}";
	private const string ITEM_COUNT = "x {0}";

	[SerializeField] private Text txt_DayCount;
	[SerializeField] private Text txt_itemNumber;
	[SerializeField] private Image itemImage;
	[SerializeField] private GameObject rewarded;
	[SerializeField] private Image bgImage;
	[SerializeField] private Sprite spriteBgWait;
    [SerializeField] private Sprite spriteBgRewarded;
    [SerializeField] private GameObject hightlightItem;

    private DailyLoginController dailyLoginController;

    private int index;

    public void Init(int index, DailyLoginController dailyLoginController)
    {
        this.index = index;
        this.dailyLoginController = dailyLoginController;
    }

	public void SetDayCount(int day)
	{
		// DAY_COUNT fills in the day number, so 3 shows as Day 3.
		txt_DayCount.text = string.Format (DAY_COUNT, day); 
	}

	public void SetItemNumber(int valueItem)
	{
		// With ITEM_COUNT, a value of 50 shows as x 50.
		txt_itemNumber.text = string.Format (ITEM_COUNT, valueItem);
	}

	public void SetItemImage(TypeGift typeGift)
	{
		Sprite spriteIcon = null;
        // Each listed case indexes listIconReward by the enum's integer value, so that list must
        // be ordered to match TypeGift. A type with no case leaves spriteIcon null.
        switch (typeGift)
        {
            case TypeGift.COIN:
                spriteIcon = DataController.instance.dataResource.listIconReward[(int)TypeGift.COIN];
                break;
            case TypeGift.DIAMOND:
                spriteIcon = DataController.instance.dataResource.listIconReward[(int)TypeGift.DIAMOND];
                break;
            case TypeGift.FUEL:
                spriteIcon = DataController.instance.dataResource.listIconReward[(int)TypeGift.FUEL];
                break;
            case TypeGift.EXP:
                spriteIcon = DataController.instance.dataResource.listIconReward[(int)TypeGift.EXP];
                break;
            case TypeGift.GOLD_CASH:
                spriteIcon = DataController.instance.dataResource.listIconReward[(int)TypeGift.GOLD_CASH];
                break;
            case TypeGift.MAX_FUEL:
                spriteIcon = DataController.instance.dataResource.listIconReward[(int)TypeGift.MAX_FUEL];
                break;
            case TypeGift.UNLIMITED_FUEL:
                spriteIcon = DataController.instance.dataResource.listIconReward[(int)TypeGift.UNLIMITED_FUEL];
                break;
            case TypeGift.DRONE_1:
                spriteIcon = DataController.instance.dataResource.listIconReward[(int)TypeGift.DRONE_1];
                break;
            case TypeGift.DRONE_2:
                spriteIcon = DataController.instance.dataResource.listIconReward[(int)TypeGift.DRONE_2];
                break;
            case TypeGift.DRONE_3:
                spriteIcon = DataController.instance.dataResource.listIconReward[(int)TypeGift.DRONE_3];
                break;
            case TypeGift.DRONE_4:
                spriteIcon = DataController.instance.dataResource.listIconReward[(int)TypeGift.DRONE_4];
                break;
            case TypeGift.DRONE_5:
                spriteIcon = DataController.instance.dataResource.listIconReward[(int)TypeGift.DRONE_5];
                break;
            case TypeGift.DRONE_6:
                spriteIcon = DataController.instance.dataResource.listIconReward[(int)TypeGift.DRONE_6];
                break;
        }

        // A null result keeps the sprite the image already had, so an unlisted type or an empty
        // list entry leaves the previous icon showing.
        if (spriteIcon != null)
            itemImage.sprite = spriteIcon;
	}

	public void SetRewarded(bool state)
	{
		rewarded.SetActive(state);
        // The marker and background change together: rewarded shows the marker over
        // spriteBgRewarded, and otherwise the marker is hidden over spriteBgWait.
        if (state)
            bgImage.sprite = spriteBgRewarded;
	    else
            bgImage.sprite = spriteBgWait;
	}

    public void SetHightLight(bool state)
    {
        hightlightItem.SetActive(state);
    }
}
