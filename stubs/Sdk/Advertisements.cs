// Stand-in for the Unity Ads SDK (namespace UnityEngine.Advertisements), as AdManager uses it. No ad service:
// Initialize only marks the SDK ready, Show prints the placement, pauses and resumes the application as a
// full-screen ad over the game does, and reports the ad watched to the end (ShowResult.Finished), and the banner
// calls print what they would show or hide.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		static bool s_Initialized;

		public static void Initialize(string gameId, bool testMode)
		{
			s_Initialized = true;
			Debug.Log("[Advertisement] Initialize gameId=\"" + gameId + "\" testMode=" + testMode);
		}

		public static bool IsReady(string placementId)
		{
			return s_Initialized;
		}

		public static void Show(string placementId, ShowOptions showOptions)
		{
			Debug.Log("[Advertisement] Show " + placementId);
			EngineHost.PauseApp();
			EngineHost.ResumeApp();
			if (showOptions != null && showOptions.resultCallback != null)
			{
				showOptions.resultCallback(ShowResult.Finished);
			}
		}

		public static class Banner
		{
			public static void Show(string placementId)
			{
				Debug.Log("[Advertisement] Banner.Show " + placementId);
			}

			public static void Hide(bool destroy = false)
			{
				Debug.Log("[Advertisement] Banner.Hide");
			}
		}
	}
}
