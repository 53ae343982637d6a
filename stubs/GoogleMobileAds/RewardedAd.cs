// Stand-in for Google Mobile Ads: a rewarded ad that never loads here (no ad service), and the request builder.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdErrorEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class RewardedAd
    {
        public RewardedAd(string adUnitId) { }

        public event EventHandler<AdErrorEventArgs> OnAdFailedToLoad;

        public bool IsLoaded() => false;

        public void LoadAd(AdRequest request) => OnAdFailedToLoad?.Invoke(this, new AdErrorEventArgs { Message = "No ad service" });
    }
}
