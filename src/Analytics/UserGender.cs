/*
 * User gender values for analytics, with None when no gender is set.
 */
using UnityEngine;

namespace Analytics {
	public enum UserGender {
		None,
		Male,
		Female
	}
}
