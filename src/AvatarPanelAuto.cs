/*
 * One row of the avatar grid. InitConstant fills it with amountElement active copies of a slot
 * prefab at the given size. SetAvatarToPanel parents an avatar into the first free slot.
 * DisableLayout turns the horizontal layout off once positions have been computed, so they no
 * longer change.
 */
using UnityEngine;
using UnityEngine.UI;

public class AvatarPanelAuto : MonoBehaviour {

    [SerializeField]
    private HorizontalLayoutGroup horizonLayout;
    private int numberElement;
    [SerializeField]
    private RectTransform transfAvatar;

    public void InitConstant(int amountElement, float sizeWidth, float sizeHeight)
    {
        for (int i = 0; i < amountElement; i++)
        {
            
            RectTransform itemTransform = Instantiate(transfAvatar);
            itemTransform.sizeDelta = new Vector2(sizeWidth, sizeHeight);
            // Slots are activated because SetAvatarToPanel only accepts active children.
            itemTransform.gameObject.SetActive(true);
            itemTransform.SetParent(transform, false);
        }
    }

    public void DisableLayout()
    {
        horizonLayout.enabled = false;
    }

    public void SetAvatarToPanel(Transform avatar)
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform temp = transform.GetChild(i);
            // Only an active slot with no child qualifies; if every slot is taken, the avatar
            // keeps its current parent.
            if (temp.gameObject.activeSelf && temp.childCount == 0)
            {
                avatar.SetParent(temp, false);
                break;
            }
        }
    }

    

}
