/*
 * Deactivates its GameObject once, timeWait seconds after Start; Invoke finds OffGameObject by its
 * string name.
 */
using UnityEngine;

public class AutoDisable : MonoBehaviour {

    public float timeWait;

    private void Start()
    {
        Invoke("OffGameObject", timeWait);
    }

    void OffGameObject()
    {
        gameObject.SetActive(false);
    }
}
