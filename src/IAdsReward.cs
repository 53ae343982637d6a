/*
 * Rewarded ad source contract: Init takes ready and close callbacks, and Show reports a
 * ShowResult.
 */
using System;

public interface IAdsReward
{
    void Init(Action OnAdsReady, Action OnAdsClose);

    void Request();

    bool IsReady();

    void Show(Action OnAdsOpen, Action<ShowResult> OnRewarded, VideoReason reason);
    
    void ApplicationPause(bool isPaused);
}
