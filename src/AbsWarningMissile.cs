/*
 * Base for missile warnings: Init shows the warning object and hides the barricade, and subclasses
 * supply the per-frame Update.
 */
using UnityEngine;

public abstract class AbsWarningMissile : MonoBehaviour
{
    protected GameObject warning;
    protected GameObject roadBarricade;
    private float zoneUp;

    public virtual void Init()
    {
        warning.SetActive(true);
        roadBarricade.SetActive(false);
    }

    public abstract void Update();
}
