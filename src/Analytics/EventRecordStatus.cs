/*
 * Possible results of recording an analytics event, including limit and delay cases.
 */
using UnityEngine;

namespace Analytics {
	public enum EventRecordStatus {
		Failed,
		Recorded,
		UniqueCountExceeded,
		ParamsCountExceeded,
		LogCountExceeded,
		LoggingDelayed
	}
}
