// Stand-ins for the ad SDKs, which are not here: Unity Ads (UnityEngine.Advertisements) and Google
// Mobile Ads (GoogleMobileAds.Api). No ad is fetched: a video plays to its end at once, and a test may
// ask for it to be skipped or to fail, or for none to be ready; an interstitial loads, unless a test
// asks for the request to fail, and showing it prints a line.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		/// <summary>Whether a video is ready; a test may clear it.</summary>
		public static bool ready;
		/// <summary>How the next video ends; a test may set Skipped or Failed.</summary>
		public static ShowResult nextResult = ShowResult.Finished;
		public static void Initialize(string gameId, bool testMode) { ready = true; }
		public static bool IsReady() { return ready; }
		public static void Show(string zone, ShowOptions options)
		{
			ShowResult result = nextResult;
			nextResult = ShowResult.Finished;
			Debug.Log("Video ad " + (zone ?? "default") + ": " + result);
			options.resultCallback(result);
		}
	}
}

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class InterstitialAd
	{
		/// <summary>A test may set it, so the next request fails to load.</summary>
		public static bool noFill;
		readonly string unitId;
		bool loaded;
		public InterstitialAd(string unitId) { this.unitId = unitId; }
		public void LoadAd(AdRequest request) { loaded = !noFill; noFill = false; }
		public bool IsLoaded() { return loaded; }
		public void Destroy() { loaded = false; }
		public void Show()
		{
			UnityEngine.Debug.Log("Interstitial ad " + unitId);
			loaded = false;
		}
	}
}
