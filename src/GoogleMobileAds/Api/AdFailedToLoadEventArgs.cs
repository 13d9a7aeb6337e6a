using System;

namespace GoogleMobileAds.Api
{
    // Argument passed to the OnAdFailedToLoad event.
    public class AdFailedToLoadEventArgs : EventArgs
    {
        // Gets the error message for why this ad failed to load.
        public string Message { get; set; }
    }
}
