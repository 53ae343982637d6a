/*
 * Cycles through a set of lobby elements, showing one active element at a time. InitConstant hides
 * the whole slider during the first-time tutorial. Otherwise it initializes every element and
 * starts a coroutine that waits 2 seconds, hides the avatar, enables rotation, then calls
 * SkipCurrentSlide every 5 seconds. SkipCurrentSlide can also be called directly, and index is the
 * state shared between these calls.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UILobbySlider : MonoBehaviour
{
    [SerializeField]
    UILobbyElement[] listElement;

    [SerializeField]
    GameObject objPanelelement;
    [SerializeField]
    GameObject objAvatar;

    /// <summary>
    /// Position of the next element to consider; it wraps to 0 after the last element, so it stays
    /// within the array.
    /// </summary>
    int index;

    /// <summary>
    /// Stays false until the coroutine's 2-second wait ends, so earlier calls to SkipCurrentSlide
    /// do nothing.
    /// </summary>
    bool isStartShow;
    public void InitConstant()
    {
        if (MainMenuTutorialManager.IsFirstTimeTutorial)
        {
            this.gameObject.SetActive(false);
            return;
        }

        for (int i = 0; i < listElement.Length; i++)
        {
            listElement[i].InitConstant();
        }
        StartCoroutine(I_ShowSlider());
    }

    IEnumerator I_ShowSlider()
    {
        yield return Yielders.Get(2f);
        objAvatar.SetActive(false);
        isStartShow = true;

        while (true)
        {
            SkipCurrentSlide();
            yield return Yielders.Get(5f);
        }
    }

    public void SkipCurrentSlide()
    {
        if (!isStartShow)
        {
            return;
        }
        if (ListHasNoElementEnable())
        {
            objPanelelement.SetActive(false);
            return;
        }
        objPanelelement.SetActive(true);
        // Stops at the first active element at or after index, wrapping around. It ends only
        // because the check above found at least one active element. Example: with 3 elements,
        // index 2 and only element 0 active, index goes 2, then 3 wraps to 0, and it stops.
        while (!listElement[index].isActive)
        {
            index++;
            if (index == listElement.Length)
            {
                index = 0;
            }
        }

        for (int i = 0; i < listElement.Length; i++)
        {
            listElement[i].SetEnableObject(index == i);
        }

        // Moves past the shown element so the next call starts searching from the one after it.
        index++;
        if (index == listElement.Length)
        {
            index = 0;
        }
    }

    bool ListHasNoElementEnable()
    {
        for (int i = 0; i < listElement.Length; i++)
        {
            if (listElement[i].isActive)
            {
                return false;
            }
        }
        return true;
    }
}
