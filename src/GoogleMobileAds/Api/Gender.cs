/*
 * Gender values for an ad request, with Unknown as zero.
 */
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public enum Gender
	{
		Unknown = 0,
		Male = 1,
		Female = 2,
	} // Gender
} // GoogleMobileAds.Api
