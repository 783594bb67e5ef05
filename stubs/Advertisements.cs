// Stand-in for the Unity Ads service (UnityEngine.Advertisements), which cannot run here:
// initialized and ready unless a test says not; Show logs the placement and answers at once.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		/// <summary>
		/// What the next ad answers; only a test sets another result than Finished.
		/// </summary>
		public static ShowResult result = ShowResult.Finished;

		/// <summary>
		/// Whether an ad is ready; only a test sets it to false.
		/// </summary>
		public static bool ready = true;

		public static bool isInitialized
		{
			get { return true; }
		}

		public static bool isShowing
		{
			get { return false; }
		}

		public static bool IsReady()
		{
			return ready;
		}

		public static bool IsReady(string placement)
		{
			return ready;
		}

		public static void Show(string placement, ShowOptions options)
		{
			Debug.Log("Ad shown: " + placement);
			options.resultCallback(result);
		}
	}
}
