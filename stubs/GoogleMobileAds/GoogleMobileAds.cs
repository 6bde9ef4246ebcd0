// Stand-in for the Google Mobile Ads plug-in (an ad service, not rebuilt): the types that the
// interfaces under src/GoogleMobileAds name. Nothing of them is called.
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
