/*
 * Serializable dictionary mapping each TypePattern to its InforRocketBoss data.
 */
using UnityEngine;

[System.Serializable]
public class PatternWithNumberRocket : SerializableDictionary<TypePattern, InforRocketBoss>
{
    
}
