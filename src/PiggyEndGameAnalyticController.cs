/*
 * Shows the end-game piggy panel only while the piggy is collecting percent. InitFirst fetches the
 * view and must run before Init, which uses it. InitFirst also clears a pending cooldown flag and
 * posts RELOAD_NOTY_PIGGY in that case.
 */
using UnityEngine;
using UnityEngine.UI;

public class PiggyEndGameAnalyticController : MonoBehaviour {

    private PiggyEndGameAnalyticView view;

    public void InitFirst() {
        StatePiggy statePiggy = Singleton<PiggyController>.Instance.GetStatePiggy();
        if (view == null)
        {
            view = GetComponent<PiggyEndGameAnalyticView>();
        }
        // Every other state leaves the panel unshown.
        switch (statePiggy) {
            case StatePiggy.PiggyCollectPercent:
                view.ShowFirst();
                if (DataController.instance.PiggyProfile.PiggyHasCoolDowned == 1)
                {
                    DataController.instance.PiggyProfile.PiggyHasCoolDowned = -1;
                    this.PostEvent(EventID.RELOAD_NOTY_PIGGY);
                }

                break;
        }
    }

    public void Init()
    {
        StatePiggy statePiggy = Singleton<PiggyController>.Instance.GetStatePiggy();
        switch (statePiggy)
        {
            case StatePiggy.PiggyCollectPercent:
                view.Show();
                break;
        }
    }
}
