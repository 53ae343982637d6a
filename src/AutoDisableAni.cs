/*
 * Deactivates its GameObject whenever something calls the public OnEndAni.
 */
using UnityEngine;

public class AutoDisableAni : MonoBehaviour {

    public void OnEndAni()
    {
        gameObject.SetActive(false);
    }
}
