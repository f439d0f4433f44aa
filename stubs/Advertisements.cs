// Stand-in for the Unity Ads plug-in (UnityEngine.Advertisements): no ad service is reached. Once
// initialised, an ad is always ready, and a shown video is reported as played to its end.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Finished,
		Skipped,
		Failed
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool isSupported { get { return true; } }
		public static bool isInitialized { get; private set; }

		public static void Initialize(string gameId, bool testMode)
		{
			isInitialized = true;
		}

		public static bool isReady()
		{
			return isInitialized;
		}

		public static bool isReady(string zone)
		{
			return isInitialized;
		}

		public static void Show(string zone)
		{
			Show(zone, null);
		}

		public static void Show(string zone, ShowOptions options)
		{
			Console.WriteLine("Video ad shown" + (zone == null ? "" : " in zone " + zone));
			if (options != null)
			{
				options.resultCallback(ShowResult.Finished);
			}
		}
	}
}
