// Stand-in for the Heyzap ad network SDK (namespace Heyzap): no network and no real ads. Fetch makes
// an ad available at once; Show tells the listener "show" then "hide" (the ad closes at once) and
// uses it up, or "failed" when none is available.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Heyzap
{
	public static class HeyzapAds
	{
		public static void start (string publisherId, int options) { Debug.Log ("HeyzapAds.start " + publisherId + " " + options); }

		public static void ShowMediationTestSuite () { Debug.Log ("HeyzapAds.ShowMediationTestSuite"); }
	}

	public class HZShowOptions
	{
		public string Tag = "default";
	}

	/// One ad format: its available tags and its listener.
	public class AdUnit
	{
		static List<AdUnit> units = new List<AdUnit> ();
		HashSet<string> available = new HashSet<string> ();
		internal Action<string, string> listener;
		string kind;

		internal AdUnit (string kind)
		{
			this.kind = kind;
			units.Add (this);
		}

		internal static void ResetAll ()
		{
			foreach (AdUnit u in units) {
				u.available.Clear ();
				u.listener = null;
			}
		}

		void Tell (string state, string tag)
		{
			Debug.Log (kind + " " + state + " " + tag);
			if (listener != null)
				listener (state, tag);
		}

		internal void Fetch (string tag)
		{
			available.Add (tag);
			Tell ("available", tag);
		}

		internal bool IsAvailable (string tag) { return available.Contains (tag); }

		internal void Show (string tag)
		{
			if (available.Remove (tag)) {
				Tell ("show", tag);
				Tell ("hide", tag);
			} else
				Tell ("failed", tag);
		}
	}

	public static class HZInterstitialAd
	{
		public delegate void AdDisplayListener (string adState, string adTag);

		static AdUnit unit = new AdUnit ("HZInterstitialAd");

		public static void SetDisplayListener (AdDisplayListener listener) { unit.listener = (s, t) => listener (s, t); }
		public static void Fetch () { unit.Fetch ("default"); }
		public static void Fetch (string tag) { unit.Fetch (tag); }
		public static bool IsAvailable () { return unit.IsAvailable ("default"); }
		public static void Show () { unit.Show ("default"); }
		public static void ShowWithOptions (HZShowOptions options) { unit.Show (options.Tag); }
	}

	public static class HZIncentivizedAd
	{
		public delegate void AdDisplayListener (string adState, string adTag);

		static AdUnit unit = new AdUnit ("HZIncentivizedAd");

		public static void SetDisplayListener (AdDisplayListener listener) { unit.listener = (s, t) => listener (s, t); }
		public static void Fetch () { unit.Fetch ("default"); }
		public static bool IsAvailable () { return unit.IsAvailable ("default"); }
		public static void Show () { unit.Show ("default"); }
	}
}
