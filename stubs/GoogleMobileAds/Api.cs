// Stand-in for the ads plugin's types that src/GoogleMobileAds/Common names. Ads are not shown
// here and nothing calls these: they only have to compile.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
    }

    public class AdSize
    {
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
    }

    public class CustomNativeEventArgs : EventArgs
    {
    }
}
