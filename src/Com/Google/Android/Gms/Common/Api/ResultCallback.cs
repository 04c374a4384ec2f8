/*
 * Callback contract that receives a Result-typed object through its single onResult method.
 */
using UnityEngine;

namespace Com.Google.Android.Gms.Common.Api
{
	public interface ResultCallback<R>
		where R : Com.Google.Android.Gms.Common.Api.Result
	{
		void onResult(R arg_Result_1);
	} // ResultCallback
} // Com.Google.Android.Gms.Common.Api
