/*
 * Drives the daily reward-video panel UI. It builds a row of reward elements, shows countdown and
 * description texts, fills a progress bar and circle, and plays the chest Spine animations.
 * InitConstant must run first, because it creates the list entries that SetIcon, SetValue and
 * GetTransform index into, and it stores the controller. Values arrive through the setters, and
 * the watch button click is forwarded to that controller.
 */
using System.Collections.Generic;
using RewardAds;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public class WatchVideoDailyView : MonoBehaviour
{
    [SerializeField]
    private RewardElement rewardElement;
    [SerializeField]
    private RewardElement[] listRewardElementBox;
    [SerializeField]
    private Transform transElementParent;
    [SerializeField]
    private Text txtDescription;
    [SerializeField]
    private Text txtTimeCounter;
    [SerializeField]
    private Text txtTimeWatch;
    [SerializeField]
    private Button btnWatchVideo;
    [SerializeField]
    private GameObject objPanelNotAvailable;
    /// <summary>
    /// Full bar height in UI units; SetStateComplete scales it by percent, so 0.5 gives 166.25.
    /// </summary>
    private const float maxValueProcess = 332.5f;
    [SerializeField]
    private SkeletonGraphic animBox;
    [SerializeField]
    private Transform transfOpenChest;
    /// <summary>
    /// Spine animation names chosen in the inspector and played on track 0 by SetStateBoxAnim and
    /// OpenChestAnim.
    /// </summary>
    [SpineAnimation("", "", true, false)]
    public string idleClose;
    [SpineAnimation("", "", true, false)]
    public string idleShow;
    [SpineAnimation("", "", true, false)]
    public string idleOpen;
    [SpineAnimation("", "", true, false)]
    public string openChest;
    [SerializeField]
    private SkeletonGraphic animMascot;
    [SerializeField]
    private Image imgProcesser;
    [SerializeField]
    private RectTransform recTransProcesser;
    [SerializeField]
    private Image imgCircle;
    [SerializeField]
    private Sprite sprProcesserDoing;
    [SerializeField]
    private Sprite sprProcesserDone;
    [SerializeField]
    private Sprite sprCircleDoing;
    [SerializeField]
    private Sprite sprCircleDone;
    [SerializeField]
    private GameObject objRewawrdPanel;

    [SerializeField]
    private GameObject objDefaultDialog;

    [SerializeField]
    private GameObject objWatchBoxReward;
    WatchVideoDailyController controller;
    /// <summary>
    /// Filled by InitConstant, with one element per slot in index order.
    /// </summary>
    List<RewardElement> listRewardElements = new List<RewardElement>();

    [SerializeField]
    private Transform fxHeartTransform;

    /// <summary>
    /// Instantiates numberEnement copies of the template under the parent, each initialised with
    /// its index, then wires the button. A second call would append more elements and add another
    /// listener.
    /// </summary>
    public void InitConstant(int numberEnement, WatchVideoDailyController controller)
    {
        for (int i = 0; i < numberEnement; i++)
        {
            var element = Instantiate(rewardElement);
            element.InitConstant(i, null);
            // Passing false keeps the element's local layout under the new parent rather than its
            // world position.
            element.transform.SetParent(transElementParent, false);
            listRewardElements.Add(element);
        }
        btnWatchVideo.onClick.AddListener(OnClickWatchVideo);
        this.controller = controller;
    }

    /// <summary>
    /// When watching is allowed, shows the button and reward panel; otherwise shows only the
    /// not-available panel.
    /// </summary>
    public void SetStateWatchVideo(bool isInteractive)
    {
        btnWatchVideo.gameObject.SetActive(isInteractive);
        objRewawrdPanel.SetActive(isInteractive);
        objPanelNotAvailable.SetActive(!isInteractive);

    }

    /// <summary>
    /// Once the chest is opened, the default dialog replaces the description and the box reward
    /// panel.
    /// </summary>
    public void SetStateRewardShow(bool isOpennedChest)
    {
        txtDescription.gameObject.SetActive(!isOpennedChest);
        objDefaultDialog.SetActive(isOpennedChest);
        objWatchBoxReward.SetActive(!isOpennedChest);
    }

    /// <summary>
    /// Indexes past the box array are ignored instead of throwing.
    /// </summary>
    public void SetRewardElementBox(int index, Sprite icon, string value)
    {
        if (index >= listRewardElementBox.Length) return;
        listRewardElementBox[index].SetIcon(icon);
        listRewardElementBox[index].SetValueString(value);
    }

    public void ShowHeartFx()
    {
        DataController.instance.SpawnerHeartFx(fxHeartTransform.position);
    }

    public Transform GetPositionOpenChestReward()
    {
        return transfOpenChest;
    }



    /// <summary>
    /// Replaces whatever track 0 is playing with a looping open or closed idle.
    /// </summary>
    public void SetStateBoxAnim(bool isOpenChest)
    {
        animBox.AnimationState.SetAnimation(0, isOpenChest ? idleOpen: idleClose, true);
    }

    void OnClickWatchVideo()
    {
        controller.OnClickWatchVideo();
    }

    /// <summary>
    /// Bar height is percent times 332.5. The circle stays hidden below 0.8 and fills over the last
    /// fifth: 0.9 gives (0.9 - 0.8) / 0.2 = 0.5, and 1.0 gives a full circle.
    /// </summary>
    public void SetStateComplete(float percent)
    {
        recTransProcesser.sizeDelta = new Vector2(recTransProcesser.sizeDelta.x, percent * maxValueProcess);
        if(percent < 0.8f)
        {
            imgCircle.gameObject.SetActive(false);
        }
        else
        {
            imgCircle.gameObject.SetActive(true);
            imgCircle.fillAmount = (percent - 0.8f) / 0.2f;
        }
    }

    /// <summary>
    /// The showing idle loops, openChest starts 0.5 s after it begins and plays once, and idleOpen
    /// then loops after openChest ends.
    /// </summary>
    public void OpenChestAnim()
    {
        animBox.AnimationState.SetAnimation(0, idleShow, true);
        animBox.AnimationState.AddAnimation(0, openChest, false, 0.5f);
        animBox.AnimationState.AddAnimation(0, idleOpen, true, 0);
    }

    public void SetTimeCounter(string counterString)
    {
        txtTimeCounter.text = counterString;
    }

    public void SetDecription(string desciption)
    {
        // Turns literal backslash-n sequences in the text into real line breaks.
        txtDescription.text = desciption.Replace("\\n", "\n");
    }

    public void SetIcon(int index, Sprite sprIcon)
    {
        // The index must fall within the elements made by InitConstant, or the list lookup throws.
        listRewardElements[index].SetIcon(sprIcon);
    }

    public void SetValue(int index, int value)
    {
        listRewardElements[index].SetAmount(value);
    }

    public void SetTimeWatch(string timeWatch)
    {
        txtTimeWatch.text = timeWatch;
    }

    public Transform GetTransform(int index)
    {
        return listRewardElements[index].GetTransformImage();
    }
}
