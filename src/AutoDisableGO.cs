/*
 * On every enable, passes timeDelay and a callback that deactivates this object to
 * CoroutineUtil.After.
 */
using UnityEngine;

public class AutoDisableGO : MonoBehaviour {

    public float timeDelay;
    public void OnEnable()
    {
        CoroutineUtil.After(this, timeDelay,
        delegate ()
            {
                this.gameObject.SetActive(false);
            });
    }
}
