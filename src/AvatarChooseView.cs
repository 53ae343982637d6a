/*
 * Builds and shows the avatar picker grid. InitConstant sizes the cells from the parent panel
 * width and creates rows that alternate between longRow and shortRow slots. It fills the rows with
 * one AvatarButtonChoose per avatar in order and wires the name field to the controller. One frame
 * later it switches the layout components off so the positions computed by Unity's layout stay
 * fixed. The controller then calls SetChooseState, SetUnlockStateAvatar, InitState and
 * SetStateOKButton to update what is shown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AvatarChooseView : MonoBehaviour
{
    private AvatarChooseController controller;
    [SerializeField] InputField inputName;
		[SerializeField] Text txtPlaceHolder;
    [SerializeField] AvatarPanelAuto recAvatarTrans;
    [SerializeField] RectTransform recParentPanelAvatars;
    [SerializeField] BackObj backObj;
    [SerializeField] Button btnBackBtn;

    [SerializeField] AvatarButtonChoose avatarElement;

    [SerializeField] VerticalLayoutGroup avatarPanelLayoutVerticle;
    [SerializeField] VerticalLayoutGroup gridLayoutGroup;
    [SerializeField] ContentSizeFitter contentSizeFilter;
    [SerializeField] int longRow = 4;
    [SerializeField] int shortRow = 3;

    private List<AvatarPanelAuto> listPanelAvatars = new List<AvatarPanelAuto>();
    private List<AvatarButtonChoose> listElements = new List<AvatarButtonChoose>();

    public void InitConstant(AvatarChooseController controller, int amountAvatar, string startUserName, int startIndexAvatar)
    {
        this.controller = controller;
        float totalWidthPanel = recParentPanelAvatars.rect.width;
        // Fits four cells into the width after a 10% and 30-unit margin. A width of 1000 gives
        // (1000 - 100 - 30) / 4 = 217.5.
        float widthElementNeed = (totalWidthPanel - totalWidthPanel / 10f - 30f) / 4f;

        float sizeAvatarWidth = avatarElement.recTransf.rect.width;
        float sizeAvatarHeight = avatarElement.recTransf.rect.height;

        // Scales the height to keep the prefab's aspect ratio. A 200x250 prefab at width 217.5
        // becomes 271.875 high.
        sizeAvatarHeight = sizeAvatarHeight * widthElementNeed / sizeAvatarWidth;

        // Row spacing plus the panel's own height makes each row step by sizeAvatarHeight - 30, so
        // rows overlap by 30 units.
        avatarPanelLayoutVerticle.spacing = sizeAvatarHeight - 30f - recAvatarTrans.GetComponent<RectTransform>().rect.height;

        for (int i = 0; i < NumberPanelNeeded(amountAvatar); i++)
        {
            AvatarPanelAuto tempPanel = Instantiate(recAvatarTrans);
            // Even rows take longRow slots and odd rows take shortRow slots, giving 4, 3, 4, 3
            // with the defaults.
            tempPanel.InitConstant((i % 2 != 0) ? shortRow : longRow, widthElementNeed, sizeAvatarHeight);
            tempPanel.transform.SetParent(recParentPanelAvatars, false);
            listPanelAvatars.Add(tempPanel);
            tempPanel.gameObject.SetActive(true);
        }

        for (int i = 0; i < amountAvatar; i++)
        {
            AvatarButtonChoose avatarTemp = Instantiate(avatarElement);
            avatarTemp.InitConstant(i, DataController.instance.dataResource.GetAvatarRival(i), controller);
            avatarTemp.recTransf.sizeDelta = new Vector2(widthElementNeed, sizeAvatarHeight);
            // NumberPanelNeeded(i + 1) - 1 is the row holding avatar i. With 4 and 3, avatar 4
            // gives NumberPanelNeeded(5) = 2 and lands in row 1, and avatar 7 gives 3 and lands in
            // row 2.
            listPanelAvatars[NumberPanelNeeded(i + 1) - 1].SetAvatarToPanel(avatarTemp.transform);
            listElements.Add(avatarTemp);
        }

        inputName.keyboardType = TouchScreenKeyboardType.Default;
        // Only a finished edit saves the name; every keystroke just re-evaluates the OK button.
        inputName.onEndEdit.AddListener(SetUserName);
        inputName.onValueChanged.AddListener(OnUserNameChange);
        txtPlaceHolder.text = startUserName;
        SetChooseState(startIndexAvatar);

        // The layout groups must compute positions for one frame before they are disabled.
        StartCoroutine(DisableLayoutNextFrame());
    }

    private IEnumerator DisableLayoutNextFrame()
    {
        yield return null;
        contentSizeFilter.enabled = false;
        gridLayoutGroup.enabled = false;
        for (int i = 0; i < listPanelAvatars.Count; i++)
        {
            listPanelAvatars[i].DisableLayout();
        }
    }


    /// <summary>
    /// Counts the rows needed for lenghtAvatar avatars. Each long+short pair holds 7, and a
    /// remainder adds one row if it fits in a long row, otherwise two. For 10: 10 / 7 = 1 pair,
    /// giving 2 rows, and remainder 3 adds 1, for 3 rows. For 0 the result is 0.
    /// </summary>
    private int NumberPanelNeeded(int lenghtAvatar)
    {
        int maxElement = longRow + shortRow;
        int amountSection = lenghtAvatar / maxElement;
        int remainderPanel = lenghtAvatar % maxElement;
        int indexPanel = (remainderPanel != 0) ? ((remainderPanel > longRow) ? 2 : 1) : 0;
        return amountSection * 2 + indexPanel;
    }

    public void SetStateOKButton(bool isInteractable)
    {
        btnBackBtn.interactable = isInteractable;
        // Closing the screen is allowed or blocked through both the button and backObj together.
        backObj.allowBack = isInteractable;
    }

    private void OnUserNameChange(string userName)
    {
        controller.OnNameChange(userName);
    }


    private void SetUserName(string userName)
    {
        controller.SetUserName(userName);
    }

    public void InitState(string userName)
    {
        txtPlaceHolder.text = userName;
    }
    public void SetChooseState(int index)
    {
        // Only the matching position is highlighted; an index of -1 clears every highlight.
        for (int i = 0; i < listElements.Count; i++)
        {
            listElements[i].SetChooseState(i == index);
        }
    }

    public void SetUnlockStateAvatar(int index, bool isUnlocked)
    {
        // Index is the list position, so it must be below the number of avatars built in
        // InitConstant.
        listElements[index].SetStateUnlocked(isUnlocked);
    }
}
