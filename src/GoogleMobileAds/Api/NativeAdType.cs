/*
 * Native ad kinds; a custom template is the only one defined.
 */
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public enum NativeAdType
	{
		CustomTemplate = 0,
	} // NativeAdType
} // GoogleMobileAds.Api
