/*
 * Base for special offer screens, with defaults: never allowed to show, pack id and index 0,
 * level-based pack lookups of -1, and a one-minute countdown. Subclasses override these values.
 */
using System;
using UnityEngine;

public class AbsSpecialOfferController : AbsExtraScreenController
{
    public IndexExtraUIObject indexUI;

    public virtual bool IsAllowShow()
    {
        return false;
    }
    public virtual void SetCurrentIndex()
    {

    }

    public virtual int GetIdPack()
    {
        return 0;
    }

    public virtual int GetIndexPack()
    {
        return 0;
    }

    public virtual int GetIndexSpecialPackByLevel()
    {
        return -1;
    }

    public virtual int GetIdSpecialPackByLevel()
    {
        return -1;
    }

    public virtual TimeSpan GetTimeSpanCountDown()
    {
        return new TimeSpan(0, 1, 0);
    }

}
