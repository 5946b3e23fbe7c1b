// Stand-in for Unity Ads (not rebuilt here): Show plays no ad and answers the result callback on the
// next frame, as an ad answers when it closes; Finished unless a test sets Advertisement.TestResult.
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
		/// <summary>The result every ad answers; set only by a test.</summary>
		public static ShowResult TestResult = ShowResult.Finished;

		public static void Show(string placementId, ShowOptions showOptions)
		{
			GameObject go = new GameObject("UnityAdsPlayer");
			Object.DontDestroyOnLoad(go);
			go.AddComponent<AdPlayer>().options = showOptions;
		}
	}

	internal class AdPlayer : MonoBehaviour
	{
		internal ShowOptions options;

		void Update()
		{
			Destroy(gameObject);
			if (options != null && options.resultCallback != null)
				options.resultCallback(Advertisement.TestResult);
		}
	}
}
