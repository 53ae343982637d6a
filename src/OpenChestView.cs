/*
 * Drives a chest-opening screen. InitConstant wires the buttons, the controller and the Spine
 * event handler once. InitState resets the panels and starts a coroutine that cycles drone
 * sprites. Pressing open hides the button, speeds up the cycling and hands off to the controller.
 * When the Spine animation fires its "open" event, cycling stops and the result sprite and name,
 * stored earlier by SetSpriteDrone and SetNameDroneOpen, are shown. The next-screen button swaps
 * to the after-opening panel and re-enables back navigation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

public class OpenChestView : MonoBehaviour
{
    [SerializeField]
    private Button btnOpenChest;
    [SerializeField]
    private Button btnGoNextScreen;
    [SerializeField]
    private GameObject objCloser;

    [SerializeField]
    private Text txtNameDronerUnlock;
    [SerializeField]
    private Text txtNameDronerAfterUnlock;
    [SerializeField]
    private SkeletonGraphic openChestGraphic;
    [SerializeField]
    private Image imgOpennedDronerUnlock;
    [SerializeField]
    private Image imgOpennedDronerAfterUnlock;

    OpenChestController controller;

    [SerializeField]
    private Image imgDroneRank;
    Sprite[] listSpriteDrone;

    [SerializeField]
    GameObject objectOpenning;
    [SerializeField]
    GameObject objectOpenDroneFx;
    [SerializeField]
    GameObject objectAfterOpenning;
    [SerializeField]
    BackObj backObj;

    Coroutine coSwapper;

    public void InitConstant(OpenChestController controller, Sprite[] listSpriteDrone)
    {
        this.listSpriteDrone = listSpriteDrone;
        btnOpenChest.onClick.AddListener(OnClickButtonOpen);
        btnGoNextScreen.onClick.AddListener(OnClickNextScreen);
        this.controller = controller;
        // The handler is subscribed to the skeleton's event stream here, so HandleEvent reacts to
        // events from any animation played later through PlayAnimation or AddAnimation.
        openChestGraphic.AnimationState.Event += HandleEvent;

    }
    
    public void InitState()
    {
        objectOpenDroneFx.SetActive(false);
        // Back navigation stays blocked from here until OnClickNextScreen runs.
        backObj.allowBack = false;
        imgOpennedDronerUnlock.gameObject.SetActive(true);
        objCloser.SetActive(false);
        btnOpenChest.gameObject.SetActive(true);
        objectOpenning.SetActive(true);
        objectAfterOpenning.SetActive(false);
        // Resets the cycling interval to 0.1 s on each show, overriding the 0.2 field default and
        // any faster rate left from a previous opening.
        counterDelaySwap = 0.1f;
        // Any earlier cycling coroutine is stopped first, so only one coroutine writes the sprite.
        if (coSwapper != null) {
            StopCoroutine(coSwapper);
        }
        coSwapper = StartCoroutine(I_SwapDroneImage());
    }

    float counterDelaySwap = 0.2f;

    /// <summary>
    /// Loops until stopped, showing each sprite in turn and wrapping around: with 3 sprites the
    /// index runs 0, 1, 2, 0. The delay is read on every pass, so a change to counterDelaySwap
    /// takes effect at the next wait.
    /// </summary>
    IEnumerator I_SwapDroneImage()
    {
        int counterIndex = 0;
        while (true) {
            imgOpennedDronerUnlock.sprite = listSpriteDrone[counterIndex];
            counterIndex++;
            counterIndex %= listSpriteDrone.Length;
            yield return Yielders.Get(counterDelaySwap);
        }
    }

    void OnClickButtonOpen()
    {
        AudioAssistant.Shot("UI_setting_profile");
        btnOpenChest.gameObject.SetActive(false);
        // Halves the interval to 0.05 s so the sprites spin faster while the chest opens.
        counterDelaySwap = 0.05f;
        controller.OpenChest();
    }

    public void PlayAnimation(string name, bool isLoop)
    {
        openChestGraphic.AnimationState.SetAnimation(0, name, isLoop);
    }

    /// <summary>
    /// Queues the animation after the current one on track 0, the same track PlayAnimation
    /// replaces.
    /// </summary>
    public void AddAnimation(string name, bool isLoop, float delayTime = 0)
    {
        openChestGraphic.AnimationState.AddAnimation(0, name, isLoop, delayTime);
    }

    /// <summary>
    /// Only the "open" event acts. sprDroneResult and tempNamer must be set before it fires, or
    /// earlier or default values are shown.
    /// </summary>
    private void HandleEvent (Spine.TrackEntry trackEntry, Spine.Event e) {
        if (e.Data.Name == "open") {
            StopCoroutine(coSwapper);
            objCloser.SetActive(true);
            imgOpennedDronerUnlock.sprite = sprDroneResult;
            txtNameDronerUnlock.text = tempNamer;
            AudioAssistant.Shot("crew_open_box");
            objectOpenDroneFx.SetActive(true);
        }
    }

    void OnClickNextScreen()
    {
        AudioAssistant.Shot("UI_setting_profile");
        objectOpenning.SetActive(false);
        objectAfterOpenning.SetActive(true);
        backObj.allowBack = true;
    }

    string tempNamer;
    public void SetNameDroneOpen(string namer)
    {
        tempNamer = namer;
        txtNameDronerUnlock.text = Localization.Get(KeyLocalizationConfig.crew_open_one.ToString());
        txtNameDronerAfterUnlock.text = namer;
    }

    Sprite sprDroneResult;
    public void SetSpriteDrone (Sprite sprDrone)
    {
        sprDroneResult = sprDrone;
        imgOpennedDronerAfterUnlock.sprite = sprDrone;
    }

    public void SetRankMaxDrone(Sprite rank)
    {
        imgDroneRank.sprite = rank;
    }

}
