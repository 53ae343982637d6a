using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Closing of a pop-up: closeBtn, DoOff and the Back key (passed on by BaseScene to the pop-up
/// shown last) hide the panel this object belongs to. While allowBack is false the Back key is
/// swallowed and nothing closes.
/// </summary>
public class BackObj : MonoBehaviour
{
    private static List<BackObj> listShowing = new List<BackObj>();

    public bool allowBack = true;
    public Button closeBtn;
    public Action delegateOnThisPopUpHide;

    private void Awake()
    {
        if (closeBtn != null)
        {
            closeBtn.onClick.AddListener(DoOff);
        }
    }

    private void OnEnable()
    {
        listShowing.Add(this);
    }

    private void OnDisable()
    {
        listShowing.Remove(this);
    }

    public void DoOff()
    {
        AbsController panel = GetComponentInParent<AbsController>();
        GameObject objHide = panel != null ? panel.gameObject : gameObject;
        objHide.SetActive(false);

        if (delegateOnThisPopUpHide != null)
        {
            delegateOnThisPopUpHide();
        }
    }

    /// <summary>
    /// Returns false when no pop-up is shown, so the scene handles the Back key itself.
    /// </summary>
    public static bool HandleBackKey()
    {
        if (listShowing.Count == 0)
        {
            return false;
        }

        BackObj lastShown = listShowing[listShowing.Count - 1];
        if (lastShown.allowBack)
        {
            lastShown.DoOff();
        }
        return true;
    }
}
