// Stand-in for the Google Mobile Ads plug-in (an ad service): no ads are served; what would be
// loaded, shown and destroyed is printed. A destroyed banner shows no more.
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public enum AdSize { SmartBanner }

    public enum AdPosition { Top }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class InterstitialAd
    {
        readonly string unitId;

        public InterstitialAd(string unitId) => this.unitId = unitId;

        public void LoadAd(AdRequest request) => Debug.Log("Interstitial loaded " + unitId);
        public void Show() => Debug.Log("Interstitial shown " + unitId);
        public void Destroy() => Debug.Log("Interstitial destroyed " + unitId);
    }

    public class BannerView
    {
        readonly string unitId;
        bool destroyed;

        public BannerView(string unitId, AdSize size, AdPosition position) => this.unitId = unitId;

        public void LoadAd(AdRequest request) => Debug.Log("Banner loaded " + unitId);
        public void Show() => Debug.Log((destroyed ? "Destroyed banner not shown " : "Banner shown ") + unitId);
        public void Destroy() { destroyed = true; Debug.Log("Banner destroyed " + unitId); }
    }
}
