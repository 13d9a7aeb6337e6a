// Stand-in for Google Mobile Ads (GoogleMobileAds.Api): no ad network; an interstitial is loaded a
// second after it is asked for, and showing it prints a line and uses it up.
using System;
using System.Diagnostics;

namespace GoogleMobileAds.Api
{
    public enum Gender
    {
        Male
    }

    public sealed class AdRequest
    {
        public sealed class Builder
        {
            public Builder SetGender(Gender gender)
            {
                return this;
            }

            public Builder AddExtra(string key, string value)
            {
                return this;
            }

            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public sealed class InterstitialAd
    {
        private readonly string adUnitId;
        private Stopwatch loading;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            this.loading = Stopwatch.StartNew();
        }

        public bool IsLoaded()
        {
            return this.loading != null && this.loading.Elapsed.TotalSeconds >= 1;
        }

        public void Show()
        {
            if (this.IsLoaded())
            {
                Console.WriteLine("[Ads] interstitial " + this.adUnitId + " shows");
                this.loading = null;
            }
        }
    }
}
