// Stand-in for Unity Standard Assets' CrossPlatformInput (outside code): the on-screen joystick
// sets the axes and the game reads them.
using System.Collections.Generic;

namespace UnityStandardAssets.CrossPlatformInput
{
	public static class CrossPlatformInputManager
	{
		static Dictionary<string, float> axes = new Dictionary<string, float> ();

		public static float GetAxis (string name) { float v; axes.TryGetValue (name, out v); return v; }
		public static void SetAxis (string name, float value) { axes[name] = value; }
	}
}
