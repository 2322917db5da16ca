/*
 * Kinds of click failure, covering URI problems, age gate failure and internal errors.
 */
using UnityEngine;

namespace ChartboostSDK {
	public enum CBClickError
	{
		UriInvalid,
		UriUnrecognized,
		AgeGateFailure,
		Internal
	}
}
