// Stand-in for the rest of the Google Mobile Ads plugin (not the real service): the banner and the
// interstitial load at once and raise their loaded event; an interstitial shows once per load and
// raises its closed event; a banner keeps whether it is shown; a request keeps its extras.
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public Dictionary<string, string> Extras { get; } = new Dictionary<string, string>();

        public class Builder
        {
            readonly AdRequest request = new AdRequest();
            public Builder AddExtra(string key, string value)
            {
                request.Extras[key] = value;
                return this;
            }
            public AdRequest Build() { return request; }
        }
    }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public class CustomNativeEventArgs : EventArgs { }

    public class BannerView
    {
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public AdRequest Request { get; private set; }
        public bool IsShown { get; private set; }
        public void LoadAd(AdRequest request)
        {
            Request = request;
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }
        public void Show() { IsShown = true; }
        public void Hide() { IsShown = false; }
    }

    public class InterstitialAd
    {
        bool loaded;
        public InterstitialAd(string adUnitId) { }
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdClosed;
        public AdRequest Request { get; private set; }
        public void LoadAd(AdRequest request)
        {
            Request = request;
            loaded = true;
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }
        public bool IsLoaded() { return loaded; }
        public void Show()
        {
            if (loaded)
            {
                loaded = false;
                OnAdClosed?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
