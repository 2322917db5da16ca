/*
 * Water quality levels, with higher numeric values for higher quality.
 */
using UnityEngine;

public enum WaterQuality {
	High = 2,
	Medium = 1,
	Low = 0
}
