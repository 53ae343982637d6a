/*
 * One avatar cell in the avatar picker. InitConstant stores the cell's list index, shows its
 * sprite and wires the button so a click plays a sound and reports that index to
 * AvatarChooseController.SetAvatarIndex. The controller then drives the cell's lock and highlight
 * visuals back through SetStateUnlocked and SetChooseState.
 */
using UnityEngine;
using UnityEngine.UI;

public class AvatarButtonChoose : MonoBehaviour
{
    [SerializeField] Image imgAvatar;
    [SerializeField] Image imgBounder;
    [SerializeField] Button btnClicker;
    public RectTransform recTransf;
    private AvatarChooseController controller;
    [SerializeField] Sprite sprOnChoosed;
    [SerializeField] Sprite sprOnUnChoosed;
    [SerializeField] CanvasGroup canvasGroup;
    private int index;

    public void InitConstant(int index, Sprite sprAvatar, AvatarChooseController controller)
    {
        this.index = index;
        imgAvatar.sprite = sprAvatar;
        this.controller = controller;
        // Each call adds another listener, so InitConstant should run once per cell or a click
        // would report the index several times.
        btnClicker.onClick.AddListener(OnChooseIndex);
    }

    public void SetStateUnlocked(bool isUnlocked)
    {
        // Locked cells become fully transparent and non-interactable, so they can be neither seen
        // nor chosen.
        canvasGroup.alpha = isUnlocked ? 1 : 0;
        canvasGroup.interactable = isUnlocked;
    }

    private void OnChooseIndex()
    {
        AudioAssistant.Shot("UI_setting_profile");
        controller.SetAvatarIndex(index);
    }

    public void SetChooseState(bool isBeChoose)
    {
        imgBounder.sprite = isBeChoose ? sprOnChoosed : sprOnUnChoosed;
    }
}
