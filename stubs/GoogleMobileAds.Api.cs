// Stand-in for the Google Mobile Ads types (namespace GoogleMobileAds.Api) that
// src/GoogleMobileAds/Common/IAdLoaderClient.cs names; nothing in the game loads such ads.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest { }
    public class AdFailedToLoadEventArgs : EventArgs { }
    public class CustomNativeEventArgs : EventArgs { }
}
