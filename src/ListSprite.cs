/*
 * Serializable wrapper that holds one array of vehicle sprites.
 */
using System;
using UnityEngine;

[Serializable]
public class ListSprite
{
    public Sprite[] spriteVehicle;
}
