/*
 * Declares a result object that reports its outcome through a Status.
 */
using UnityEngine;

namespace Com.Google.Android.Gms.Common.Api
{
	public interface Result {

		Status getStatus();
	}
}
