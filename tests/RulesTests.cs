/*
 * Checks the game's rules directly on its singletons rather than through the screens: first-run
 * progress, how pointing out a culprit changes the stored progress, how the string table treats
 * line breaks and unknown keys, and which text a declined purchase shows. Each test starts the
 * game first, so the PlayerPrefs and singletons it reads belong to that run.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>The rules the game rests on: local progress, the string table, the store's failure reasons.</summary>
public class RulesTests : GameTest
{
	[Fact]
	public void FirstRunOpensOnlyTheFirstEpisode()
	{
		Start();
		// InitCSV loads the tables, and SetLocalData then builds progress from them and from
		// PlayerPrefs.
		CsvLoading.Csv.InitCSV();
		LocalData.Instance.SetLocalData();

		Assert.Equal(1, PlayerPrefs.GetInt("OpenEpisodeCount"));
		Assert.Equal(0, PlayerPrefs.GetInt("ClearEpisodeCount"));
		// On a first run episode 0 gets type 2 and episode 1 type 0. The win below turns episode 0
		// into 4.
		Assert.Equal(2, GameFlow.Flow.EpisodeType[0]);
		Assert.Equal(0, GameFlow.Flow.EpisodeType[1]);
		Assert.False(GameFlow.Flow.Tutorial[0]);
	}

	[Fact]
	public void PointingOutKeepsProgressOnlyOnAWin()
	{
		StartToLogin();
		LocalData.Instance.SetLocalData();
		GameFlow.Flow.PrefabTransform = GameObject.Find("Canvas").transform;
		GameFlow.Flow.nSelect = 0;

		LocalData.Instance.EpisodePointOut(false);
		Assert.Equal(0, PlayerPrefs.GetInt("ClearEpisodeCount"));
		// A loss stores EpisodeResult 2 and leaves the clear count at 0, while a win stores 1.
		Assert.Equal(2, PlayerPrefs.GetInt("EpisodeResult"));

		// The open cap is one episode offline: the first case cleared is the last one open.
		LocalData.Instance.EpisodePointOut(true);
		Assert.Equal(1, PlayerPrefs.GetInt("OpenEpisodeCount"));
		Assert.Equal(1, PlayerPrefs.GetInt("ClearEpisodeCount"));
		Assert.Equal(1, PlayerPrefs.GetInt("EpisodeResult"));
		Assert.Equal(4, GameFlow.Flow.EpisodeType[0]);
		Assert.Equal(0, GameFlow.Flow.EpisodeType[1]);

		// A new start reads the kept progress back.
		StartToLogin();
		// The list is emptied first, so the 4 that follows must come back from PlayerPrefs and not
		// from the previous run.
		GameFlow.Flow.EpisodeType.Clear();
		LocalData.Instance.SetLocalData();
		Assert.Equal(1, GameFlow.Flow.ClearEpisodeCount);
		Assert.Equal(4, GameFlow.Flow.EpisodeType[0]);
	}

	[Fact]
	public void StringsTurnMarkedLineBreaksAndMissKnownKeysOnly()
	{
		Start();
		CsvLoading.Csv.InitCSV();
		Assert.Contains("\n", GameFlow.GetStringTex("msgFiction"));
		Assert.DoesNotContain("\\n", GameFlow.GetStringTex("msgFiction"));
		// An unknown key gives null, not the key itself or an empty string.
		Assert.Null(GameFlow.GetStringTex("noSuchKey"));
	}

	[Theory]
	[InlineData(PurchaseFailureReason.UserCancelled, "shopFalseUserCancelled")]
	[InlineData(PurchaseFailureReason.ProductUnavailable, "shopFalseProductUnavailable")]
	[InlineData(PurchaseFailureReason.Unknown, "shopFalseUnknown")]
	public void DeclinedPurchaseShowsItsReason(PurchaseFailureReason reason, string key)
	{
		StartToLogin();
		// Set before buying so that the purchase is declined with this reason. Each reason must
		// bring its own shopFalse text into the popup.
		UnityPurchasing.TestFailureReason = reason;
		Game.Click("canvas_Login", "ClickCourt");
		GameObject.Find("canvas_Court").GetComponent<InAppPurchaser>().BuyProductID("point_01");
		Assert.Contains(GameFlow.GetStringTex(key), Game.Texts("canvas_Popup_3"));
	}
}
