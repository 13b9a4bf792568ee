// Stand-in for the Google Mobile Ads SDK types (namespace GoogleMobileAds.Api) that the ad-loader interface in
// src/GoogleMobileAds names: type shells only, no ad service.
using System;

namespace GoogleMobileAds.Api
{
	public class AdRequest { }

	public class AdFailedToLoadEventArgs : EventArgs { }

	public class CustomNativeEventArgs : EventArgs { }
}
