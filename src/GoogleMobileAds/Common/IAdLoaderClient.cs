/*
 * Contract for a platform ad loader. LoadAd starts a request, and the outcome arrives through
 * either the failure event or the custom-template loaded event.
 */
using System;
using UnityEngine;

namespace GoogleMobileAds.Common
{
	public interface IAdLoaderClient
	{
		event EventHandler<GoogleMobileAds.Api.AdFailedToLoadEventArgs> OnAdFailedToLoad;

		event EventHandler<GoogleMobileAds.Api.CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

		void LoadAd(GoogleMobileAds.Api.AdRequest request);
	} // IAdLoaderClient
} // GoogleMobileAds.Common
