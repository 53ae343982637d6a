/*
 * Abstract MonoBehaviour base; each subclass must implement the parameterless OnLocalize.
 */
using UnityEngine;

public abstract class LocalizeBehaviour : MonoBehaviour
{
    public abstract void OnLocalize();
}
