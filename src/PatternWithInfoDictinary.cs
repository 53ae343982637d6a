/*
 * Serializable dictionary mapping each TypePattern to its InfoPattern data.
 */
using System;
using UnityEngine;
using UnityEngine.Serialization;

[Serializable]
public class PatternWithInfoDictinary : SerializableDictionary<TypePattern, InfoPattern>
{

}
