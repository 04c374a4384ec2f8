/*
 * Contract for a loaded custom native template ad. It reads the template id, asset names, and text
 * or image assets by key, and reports clicks and impressions.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Common
{
	public interface ICustomNativeTemplateClient
	{
		string GetTemplateId();

		byte[] GetImageByteArray(string key);

		List<string> GetAvailableAssetNames();

		string GetText(string key);

		void PerformClick(string assetName);

		void RecordImpression();
	} // ICustomNativeTemplateClient
} // GoogleMobileAds.Common
