/*
 * Serializable wrapper that holds one array of GameObject references.
 */
using System;
using UnityEngine;

[Serializable]
public class ListGameObject
{
    public GameObject[] m_objects;
}
