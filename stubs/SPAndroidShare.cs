// Stand-in for the Android share sheet plug-in, which cannot run here: it logs what would be shared.
using UnityEngine;

namespace StuckPixel
{
	public static class SPAndroidShare
	{
		public static void ShareScreenshot(string title, string text, bool withScreenshot, bool chooser)
		{
			Debug.Log("Share: " + title + " - " + text);
		}
	}
}
