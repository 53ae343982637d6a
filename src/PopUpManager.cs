/*
 * Runs one reusable message box in two modes: a single OK button, or two buttons with labels the
 * caller chooses. Each Show call clears all three callbacks before storing the new ones, so a
 * callback from an earlier dialog never fires for a later one. A click clears the callbacks and
 * hides the box, and only then invokes the chosen callback, so that callback may open a new dialog
 * on this same object.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PopUpManager : MonoBehaviour
{
    private const string LABEL_OK = "OK";
    private const string LABEL_YES = "Yes";
    private const string LABEL_NO = "No";

    [SerializeField]
    private Text txtMessage;
    [SerializeField]
    private Button BtnOk;
    [SerializeField]
    private Text txtOk;
    [SerializeField]
    private Button BtnYes;
    [SerializeField]
    private Text txtYes;
    [SerializeField]
    private Button BtnNo;
    [SerializeField]
    private Text txtNo;

    private Action onClose;
    private Action onYes;
    private Action onNo;
    private bool isOpen;

    private void Awake()
    {
        BtnOk.onClick.AddListener(OnClickOk);
        BtnYes.onClick.AddListener(OnClickYes);
        BtnNo.onClick.AddListener(OnClickNo);
        // Awake runs on first activation, which a Show call on an inactive object can trigger;
        // isOpen keeps Awake from hiding a box that Show is opening.
        if (!isOpen)
        {
            gameObject.SetActive(false);
        }
    }

    public void ShowComfirm(string msg, Action onClose = null)
    {
        Show(msg);
        SetStateButton(BtnOk, txtOk, true, LABEL_OK);
        SetStateButton(BtnYes, txtYes, false, LABEL_YES);
        SetStateButton(BtnNo, txtNo, false, LABEL_NO);
        this.onClose = onClose;
    }

    public void ShowAskQuestion(string msg, Action onYes, Action onNo)
    {
        ShowAskQuestion(msg, LABEL_YES, LABEL_NO, onYes, onNo);
    }

    public void ShowAskQuestion(string msg, string yesLabel, string noLabel, Action onYes, Action onNo)
    {
        Show(msg);
        SetStateButton(BtnOk, txtOk, false, LABEL_OK);
        SetStateButton(BtnYes, txtYes, true, yesLabel);
        SetStateButton(BtnNo, txtNo, true, noLabel);
        this.onYes = onYes;
        this.onNo = onNo;
    }

    private void Show(string msg)
    {
        // Must come before SetActive(true), which can run Awake for the first time.
        isOpen = true;
        gameObject.SetActive(true);
        txtMessage.text = msg;
        onClose = null;
        onYes = null;
        onNo = null;
    }

    private void SetStateButton(Button button, Text label, bool isActive, string text)
    {
        button.gameObject.SetActive(isActive);
        label.gameObject.SetActive(isActive);
        label.text = text;
    }

    private void OnClickOk()
    {
        Close(onClose);
    }

    private void OnClickYes()
    {
        Close(onYes);
    }

    private void OnClickNo()
    {
        Close(onNo);
    }

    private void Close(Action action)
    {
        onClose = null;
        onYes = null;
        onNo = null;
        isOpen = false;
        gameObject.SetActive(false);
        if (action != null)
        {
            action();
        }
    }
}
