/*
 * Serializable struct wrapping a sprite array so Unity can serialize it as a field.
 */
using System;
using UnityEngine;

[Serializable]
public struct CarSprite
{
    public Sprite[] listSprite;
}
