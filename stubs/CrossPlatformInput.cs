// Stand-in for the standard assets' CrossPlatformInputManager
// (UnityStandardAssets.CrossPlatformInput): the on-screen sticks set axes, here the host does.
using System.Collections.Generic;

namespace UnityStandardAssets.CrossPlatformInput
{
	public static class CrossPlatformInputManager
	{
		internal static Dictionary<string, float> axes = new Dictionary<string, float> ();

		public static float GetAxis (string name)
		{
			float v;
			return axes.TryGetValue (name, out v) ? v : 0;
		}

		public static void SetAxis (string name, float value) { axes [name] = value; }
	}
}
