/*
 * Cycles a sprite renderer through listSpriteObject, showing each frame for timeDelay seconds and
 * wrapping back to the first, from Init until Die stops it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ItemView : MonoBehaviour
{
    public Sprite[] listSpriteObject;
    [SerializeField]
    float timeDelay;
    public SpriteRenderer spriteObject;

    IEnumerator changeSprite;

    /// <summary>
    /// The enumerator is created once and reused, so Init after Die resumes the same loop at its
    /// next frame instead of restarting it.
    /// </summary>
    public virtual void Init()
    {
        if(changeSprite == null)
        {
            changeSprite = ChangeSpriteItem();
        }
        StartCoroutine(changeSprite);
    }

    protected virtual IEnumerator ChangeSpriteItem()
    {
        int indexFrame = 0;
        while (true)
        {
            if (indexFrame >= listSpriteObject.Length)
            {
                indexFrame = 0;
            }
            spriteObject.sprite = listSpriteObject[indexFrame];
            indexFrame++;
            yield return Yielders.Get(timeDelay);
        }
    }

    /// <summary>
    /// Destroy itemview
    /// </summary>
    public virtual void Die()
    {
        StopCoroutine(changeSprite);
    }
}
