/*
 * Analytics logging verbosity, ordered from no output up to all output.
 */
using UnityEngine;

namespace Analytics {
	public enum LogLevel {
		None,
		CriticalOnly,
		Debug,
		All
	}
}
