// Stand-in for the Flurry analytics SDK (namespace Analytics): IAnalytics, Flurry and FlurryAndroid.
// Nothing is sent anywhere; each call prints one line with the event name and its parameters.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Analytics
{
	public interface IAnalytics
	{
		void SetLogLevel (Enum level);
		void StartSession (string iOSApiKey, string androidApiKey);
	}

	public class Flurry : MonoBehaviour, IAnalytics
	{
		public void SetLogLevel (Enum level) { Debug.Log ("Flurry SetLogLevel " + level); }

		public void StartSession (string iOSApiKey, string androidApiKey) { Debug.Log ("Flurry StartSession ios=" + iOSApiKey + " android=" + androidApiKey); }

		public void LogEvent (string eventName, Dictionary<string, string> parameters)
		{
			Debug.Log ("Flurry LogEvent " + eventName + " {" + string.Join (", ", parameters.Select (p => p.Key + "=" + p.Value)) + "}");
		}

		public void BeginLogEvent (string eventName) { Debug.Log ("Flurry BeginLogEvent " + eventName); }

		public void EndLogEvent (string eventName) { Debug.Log ("Flurry EndLogEvent " + eventName); }
	}

	public static class FlurryAndroid
	{
		public static void SetLogEnabled (bool enabled) { Debug.Log ("FlurryAndroid SetLogEnabled " + enabled); }
	}
}
