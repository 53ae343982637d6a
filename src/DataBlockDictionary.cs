/*
 * Serializable dictionary from each TypeBlock to its ListDataBlock, adding no members of its own.
 */
using System;
using UnityEngine;

[System.Serializable]
public class DataBlockDictionary : SerializableDictionary<TypeBlock, ListDataBlock>
{

}
