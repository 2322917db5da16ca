/*
 * Choices for the status bar: ignore it, respect it for buttons, or fully respect it.
 */
using UnityEngine;

namespace ChartboostSDK {
	public enum CBStatusBarBehavior {
		
		Ignore,
		
		RespectButtons,
		
		Respect
	}
}
