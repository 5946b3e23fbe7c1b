using System;
using UnityEngine;
using Xunit;

/// <summary>The VR lobby "Office1": entering it, its title menu, the office, the episode board.</summary>
public class LobbyTests : GameTest
{
	/// <summary>Gazes at the named object once it is shown and the guide's narration is over.</summary>
	static void Gaze(string name)
	{
		Until(() => Shown(name) && !Guide.bNarration, 15f);
		if (!Game.Look(name))
			Assert.Fail(name + " not selected\n" + Game.Screen());
	}

	/// <summary>From the login screen through the terms and the HMD guide into the lobby, as the buttons do.</summary>
	void EnterLobby(bool online = false, string player = null)
	{
		SignIn(online, player);
		Game.Click("canvas_Login", "ClickInvestigation");
		Game.Click("canvas_Guide", "ClickHeadPhone");
		Until(() => Engine.ActiveScene == "Office1" && Shown("Start") && Shown("HomeBtn"), 15f);
	}

	/// <summary>A new player signs in; a returning one is signed in by the start.</summary>
	void SignIn(bool online, string player = null)
	{
		StartToLogin(online, player);
		Game.Wait(0.5f);
		if (PlayerPrefs.GetString("id") != string.Empty)
		{
			Until(() => Shown("Mode1"));
			return;
		}
		Game.Click("canvas_Login", "ClickLogin");
		Game.Click("canvas_UserAgreements", "ClickUserAgreements");
		Game.Click("canvas_UserAgreements", "ClickPersonalInformation");
		Game.Click("canvas_UserAgreements", "ClickNextStep");
		Until(() => Shown("Mode1") && !Shown("canvas_UserAgreements"));
	}

	/// <summary>From the title menu into the office, then to the episode board on the computer.</summary>
	void OpenBoard()
	{
		Gaze("Start");
		Gaze("ComputerCollider");
		Until(() => Shown("canvas_EpisodeSelect_s"));
	}

	/// <summary>Game.Look for one object of a name that several share (the board's cards).</summary>
	static void GazeAt(GameObject target)
	{
		GameFlow flow = GameFlow.Flow;
		Until(() => !flow.AimCheck && !Guide.bNarration);
		Engine.LookAt(target);
		if (!Engine.RunUntil(() => flow.AimCheck, 5f))
			Assert.Fail(target.name + " not selected\n" + Game.Screen());
		Engine.LookAway();
		Engine.RunUntil(() => !flow.AimCheck, 4f);
		Engine.Run(0.2f);
	}

	/// <summary>A new online player whose server record has the tutorials seen and the first case cleared.</summary>
	string FirstCaseClearedOnline(string player)
	{
		SignIn(true, player);
		string uid = GameFlow.Flow.UID;
		for (int i = 0; i < GameServer.TutorialSteps; i++)
			Post("tutorial", uid);
		Post("episode/clear/success", uid);
		return uid;
	}

	/// <summary>From the login screen into the shop, as its button does.</summary>
	void OpenShop(bool online, string player = null)
	{
		SignIn(online, player);
		Game.Click("canvas_Login", "ClickCourt");
		Until(() => Shown("canvas_Court"));
	}

	// Entering VR shows the HMD guide, then the lobby's title menu.
	[Fact]
	public void EnterVrShowsTheHmdGuideThenTheLobbyTitle()
	{
		SignIn(false);
		Game.Click("canvas_Login", "ClickInvestigation");
		Assert.Contains(GameFlow.GetStringTex("msgHMD"), Game.Texts("canvas_Guide"));

		Game.Click("canvas_Guide", "ClickHeadPhone");
		Until(() => Engine.ActiveScene == "Office1" && Shown("canvas_logostart") && Shown("Start"), 15f);
		Assert.Equal(GameFlow.GameFlowState.EpisodeSelect, GameFlow.Flow.CurrentGameState);
		Assert.False(Shown("canvas_Login"));
	}

	// EXIT on the lobby's title asks first; Cancel stays, Confirmation quits.
	[Fact]
	public void ExitFromTheLobbyTitleAsksThenQuits()
	{
		EnterLobby();
		Gaze("EXIT");
		Assert.Contains(GameFlow.GetStringTex("msgExit"), Game.Texts("canvas_Popup_2"));
		Gaze("Cancel");
		Assert.False(Shown("canvas_Popup_2"));
		Assert.False(Engine.QuitRequested);

		Gaze("EXIT");
		Gaze("Confirmation");
		Assert.True(Engine.QuitRequested);
	}

	// Start opens the office; tutorials 0-2 are told on the way to an episode's file and
	// kept as seen; the lobby button leads back to the title menu.
	[Fact]
	public void OfficeTutorialsAreKeptAndTheLobbyButtonLeadsToTheTitle()
	{
		EnterLobby();
		Gaze("Start");
		Assert.False(Shown("canvas_logostart"));
		Assert.Contains(GameFlow.GetStringTex("guideMonitorTit"), Game.Screen());
		Until(() => PlayerPrefs.GetInt("Tutorial_0") == 1);
		Assert.Equal(Dialogue(0), Guide.stInfo);

		Gaze("ComputerCollider");
		Until(() => PlayerPrefs.GetInt("Tutorial_1") == 1);
		Assert.Equal(Dialogue(1), Guide.stInfo);

		Gaze("Episode");
		Until(() => Shown("canvas_EpisodeInfo_s"));
		Until(() => PlayerPrefs.GetInt("Tutorial_2") == 1);
		Assert.Equal(Dialogue(2), Guide.stInfo);

		Gaze("LobbyBtn");
		Assert.Contains(GameFlow.GetStringTex("msgToTitle"), Game.Texts("canvas_Popup_2"));
		Gaze("Confirmation");
		Until(() => Shown("canvas_logostart") && !Shown("canvas_EpisodeInfo_s"));
	}

	// The board's branches: a locked card is picked by the first gaze and the second tells
	// it is not open yet; the lobby button's Cancel keeps the board; the back button returns to
	// the office, where the computer takes the gaze again; from a case file, it keeps the file.
	[Fact]
	public void BoardLockedCardCancelAndBack()
	{
		TutorialsSeen();
		EnterLobby();
		OpenBoard();
		GameObject card = GameFlow.Flow.canvas_EpisodeSelect.episode[1].transform.FindChild("Episode").gameObject;
		GazeAt(card);
		Assert.True(GameFlow.Flow.canvas_EpisodeSelect.bSelect[1]);
		GazeAt(card);
		Assert.Contains(GameFlow.GetStringTex("msgComingSoon"), Game.Texts("canvas_Popup_2"));
		Gaze("Close");
		Assert.False(Shown("canvas_Popup_2"));

		Gaze("LobbyBtn");
		Assert.Contains(GameFlow.GetStringTex("msgToTitle"), Game.Texts("canvas_Popup_2"));
		Gaze("Cancel");
		Assert.False(Shown("canvas_Popup_2"));
		Assert.True(GameFlow.Flow.canvas_EpisodeSelect.EpisodeColliderObj[0].GetComponent<BoxCollider>().enabled);

		Gaze("BackBtn");
		Until(() => !Shown("canvas_EpisodeSelect_s") && Shown("canvas_HomeBtn"));
		Assert.True(GameObject.Find("ComputerCollider").GetComponent<BoxCollider>().enabled);

		Gaze("ComputerCollider");
		Gaze("Episode");
		Until(() => Shown("canvas_EpisodeInfo_s") && !Shown("canvas_EpisodeSelect_s"));
		Gaze("LobbyBtn");
		Gaze("Cancel");
		Assert.True(GameFlow.Flow.canvas_EpisodeInfo.EpisodeInfoColliderObj[0].GetComponent<BoxCollider>().enabled);
	}

	// A card of the board's second page (SelectNum 3, shown in slot 0) is highlighted in its slot,
	// and the server's shortage answer for it resets that slot's card. With a fourth case, the
	// board opened at it shows its page with the arrow back to the first.
	[Fact]
	public void SecondPageCardUsesItsSlot()
	{
		TutorialsSeen();
		EnterLobby();
		OpenBoard();
		Canvas_Episode card = GameFlow.Flow.canvas_EpisodeSelect.episode[0];
		card.SelectNum = 3;
		GameFlow.Flow.EpisodeType[3] = 2;
		// The slot is highlighted already: the gaze acts on the card, which is not open yet.
		Assert.True(GameFlow.Flow.canvas_EpisodeSelect.bSelect[0]);
		Engine.LookAt(card.transform.FindChild("Episode").gameObject);
		Until(() => Game.Texts("canvas_Popup_2").Contains(GameFlow.GetStringTex("msgComingSoon")));
		Engine.LookAway();
		Gaze("Close");

		string answer = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".json");
		System.IO.File.WriteAllText(answer, "{\"code\":2,\"message\":\"\",\"resultData\":null}");
		try
		{
			card.bEpisodeOpen = true;
			GameFlow.Flow.nSelect = 3;
			TheLostServer server = TheLostServer.Instance;
			server.StartCoroutine((System.Collections.IEnumerator)typeof(TheLostServer).GetMethod("WaitForRequest", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
				.Invoke(server, new object[] { 6, new WWW("file://" + answer) }));
			Until(() => Game.Texts("canvas_Popup_2").Contains(GameFlow.GetStringTex("msgShortageCard")));
			Assert.False(card.bEpisodeOpen);
		}
		finally
		{
			System.IO.File.Delete(answer);
		}

		var fourth = new System.Collections.Generic.Dictionary<string, object>(CsvLoading.Csv.EpisodeData[2]);
		fourth["no"] = "4";
		CsvLoading.Csv.EpisodeData.Add(fourth);
		GameFlow.Flow.NowPlayEpisode = 3;
		GameFlow.Flow.canvas_EpisodeSelect.SetEpisode();
		Assert.True(GameFlow.Flow.canvas_EpisodeSelect.MoveObj[0].activeSelf);
		Assert.False(GameFlow.Flow.canvas_EpisodeSelect.MoveObj[1].activeSelf);
		Assert.False(GameFlow.Flow.canvas_EpisodeSelect.episode[1].gameObject.activeSelf);
	}

	// The board shows a card per EpisodeData row, the card opens the file with the
	// episode's people (reopened, it has its first person picked again), and Select starts the
	// episode.
	[Fact]
	public void EpisodeBoardOpensTheFileAndStartsTheEpisode()
	{
		TutorialsSeen();
		EnterLobby();
		OpenBoard();
		string board = Game.Texts("canvas_EpisodeSelect_s");
		for (int i = 0; i < Math.Min(3, CsvLoading.Csv.EpisodeData.Count); i++)
			Assert.Contains(CsvLoading.Csv.EpisodeData[i]["name"].ToString(), board);
		Assert.Equal(CsvLoading.Csv.EpisodeData.Count > 3, Shown("RightSprite"));

		Gaze("Episode");
		Until(() => Shown("canvas_EpisodeInfo_s"));
		string file = Game.Texts("canvas_EpisodeInfo_s");
		foreach (var person in CsvLoading.Csv.PersonData)
		{
			if (person["ep_id"].ToString() == CsvLoading.Csv.EpisodeData[0]["ep_id"].ToString())
				Assert.Contains(person["per_name"].ToString(), file);
		}
		Assert.Contains(GameFlow.GetStringTex("labelSuspect"), file);
		Canvas_EpisodeInfo info = GameFlow.Flow.canvas_EpisodeInfo;
		GazeAt(info.EpisodePersonObj[2]);
		Assert.Equal(new[] { false, false, true, false, false }, info.EpisodePersonSelectCheck);
		Gaze("EpisodeBackBtn");
		Until(() => Shown("canvas_EpisodeSelect_s") && !Shown("canvas_EpisodeInfo_s"));

		Gaze("Episode");
		Until(() => Shown("canvas_EpisodeInfo_s"));
		Assert.Equal(new[] { true, false, false, false, false }, info.EpisodePersonSelectCheck);
		Gaze("Select");
		Assert.Contains(GameFlow.GetStringTex("msgEpStart"), Game.Texts("canvas_Popup_2"));
		Gaze("Confirmation");
		Until(() => Engine.ActiveScene == "Episode00" + CsvLoading.Csv.EpisodeData[0]["no"]);
		Assert.Equal(0, PlayerPrefs.GetInt("NowPlayEpisode"));
	}

	// After the first clear online, the lobby's episode-open tutorial ends on the popup
	// that sends the player, HMD off, out to the shop.
	[Fact]
	public void OnlineFirstClearSendsThePlayerToTheShop()
	{
		string player = "player-" + Guid.NewGuid().ToString("N");
		string uid = FirstCaseClearedOnline(player);

		EnterLobby(true, player);
		Gaze("Start");
		Gaze("ComputerCollider");
		Until(() => Game.Texts("canvas_Popup_2").Contains(GameFlow.GetStringTex("msgGoShop")), 20f);
		Assert.Contains(GameFlow.GetStringTex("msgRemoveHMD"), Game.Texts("canvas_Popup_2"));
		Gaze("Close");
		Assert.True(GameFlow.Flow.canvas_Loading.loadingHmdObj.activeInHierarchy);
		Until(() => Engine.ActiveScene == "Intro");
		Assert.Equal(GameFlow.GameFlowState.OutGame, GameFlow.Flow.CurrentGameState);

		// The shop opens on the touch screen, with the first-shop bonus.
		Until(() => Shown("canvas_Court"));
		Until(() => GameFlow.Flow.GamePoint == GameServer.StartPoint + GameServer.FirstShopReward);

		// Back in VR, the lobby opens on its title menu again and leads on to the board.
		Game.Click("canvas_Court", "ClickClose");
		Game.Click("canvas_Login", "ClickInvestigation");
		Game.Click("canvas_Guide", "ClickHeadPhone");
		Until(() => Engine.ActiveScene == "Office1" && Shown("Start"), 15f);
		OpenBoard();
	}

	// Online, the server answers the locked card after the open one: the one before must
	// be cleared first; a cleared episode is replayed from its file, which says it is complete.
	[Fact]
	public void OnlineBoardAsksTheServerAndReplaysAClearedEpisode()
	{
		string player = "player-" + Guid.NewGuid().ToString("N");
		string uid = FirstCaseClearedOnline(player);
		Post("store/first", uid);

		EnterLobby(true, player);
		OpenBoard();
		Assert.Contains(GameServer.StartPoint + GameServer.FirstShopReward + GameFlow.GetStringTex("point"), Game.Texts("canvas_EpisodeSelect_s"));
		GameObject locked = GameFlow.Flow.canvas_EpisodeSelect.episode[2].transform.FindChild("Episode").gameObject;
		GazeAt(locked);
		GazeAt(locked);
		Until(() => Game.Texts("canvas_Popup_2").Contains(GameFlow.GetStringTex("msgCompletePrevious")));
		Gaze("Close");

		GameObject card = GameFlow.Flow.canvas_EpisodeSelect.episode[0].transform.FindChild("Episode").gameObject;
		GazeAt(card);
		GazeAt(card);
		Until(() => Shown("canvas_EpisodeInfo_s"));
		Gaze("Select");
		Assert.Contains(GameFlow.GetStringTex("msgAlreadyComplete"), Game.Texts("canvas_Popup_2"));
		Gaze("Confirmation");
		Until(() => Engine.ActiveScene == "Episode00" + CsvLoading.Csv.EpisodeData[0]["no"]);
	}

	// The shop lists CourtData's four packages; the store's refusal shows its reason and
	// credits nothing, a paid purchase is credited by the server.
	[Fact]
	public void ShopShowsDeclinedReasonAndCreditsAPaidPurchase()
	{
		OpenShop(true);
		string shop = Game.Texts("canvas_Court");
		foreach (var item in CsvLoading.Csv.CourtData)
		{
			Assert.Contains(item["name"].ToString(), shop);
			Assert.Contains(item["price"].ToString(), shop);
		}
		Assert.Contains(GameServer.StartPoint + GameFlow.GetStringTex("point"), shop);

		Game.Click("canvas_Item_s", "ClickPrice");
		Assert.Contains(string.Format(GameFlow.GetStringTex("msgBuy"), CsvLoading.Csv.CourtData[0]["name"]), Game.Texts("canvas_Popup_3"));
		Game.Click("BtnMessage1");
		Assert.Contains(GameFlow.GetStringTex("shopFalsePaymentDeclined"), Game.Texts("canvas_Popup_3"));
		Game.Click("BtnMessage0");
		Assert.Equal(GameServer.StartPoint, GameFlow.Flow.GamePoint);

		UnityEngine.Purchasing.UnityPurchasing.TestStorePaid = true;
		try
		{
			Game.Click("canvas_Item_s", "ClickPrice");
			Game.Click("BtnMessage1");
			Until(() => Game.Texts("canvas_Popup_3").Contains(string.Format(GameFlow.GetStringTex("msgBuySuccess"), CsvLoading.Csv.CourtData[0]["name"])));
		}
		finally
		{
			UnityEngine.Purchasing.UnityPurchasing.TestStorePaid = false;
		}
		Assert.Equal(GameServer.StartPoint + GameServer.Products["point_01"], GameFlow.Flow.GamePoint);
	}

	// A watched ad credits points online, then the ad button waits out its cool-down.
	[Fact]
	public void RewardedAdCreditsPointsThenCoolsDown()
	{
		OpenShop(true);
		Game.Click("canvas_Court", "ShowRewardedAd");
		Until(() => Game.Texts("canvas_Popup_3").Contains(GameFlow.GetStringTex("msgAddAdsPoint")));
		Assert.Equal(GameServer.StartPoint + GameServer.AdsReward, GameFlow.Flow.GamePoint);
		Game.Click("BtnMessage0");
		Canvas_Court court = GameFlow.Flow.canvas_Login.canvas_Court;
		Assert.False(court.UnityAdsObj.GetComponent<BoxCollider>().enabled);
		Assert.Matches(@"^[45] : \d\d$", court.UnityAdsLabel.text);
		Game.Click("canvas_Court", "ShowRewardedAd");
		Game.Wait(0.5f);
		Assert.False(Shown("canvas_Popup_3"));
		Assert.Equal(GameServer.StartPoint + GameServer.AdsReward, GameFlow.Flow.GamePoint);
	}

	// A cool-down that has run out gives the ad button back.
	[Fact]
	public void ExpiredAdCoolDownEnablesTheAdAgain()
	{
		PlayerPrefs.File = Prefs;
		PlayerPrefs.SetString("EndAds", DateTime.Now.AddMinutes(-1).ToString());
		OpenShop(false);
		Canvas_Court court = GameFlow.Flow.canvas_Login.canvas_Court;
		Game.Wait(0.2f);
		Assert.True(court.UnityAdsObj.GetComponent<BoxCollider>().enabled);
		Assert.Equal(GameFlow.GetStringTex("btnAds"), court.UnityAdsLabel.text);
		Assert.Equal(string.Empty, PlayerPrefs.GetString("EndAds"));
	}

	// Rating the app credits points once; the rate button is gone afterwards.
	[Fact]
	public void RatingTheAppCreditsPointsOnce()
	{
		string player = "player-" + Guid.NewGuid().ToString("N");
		OpenShop(true, player);
		Canvas_Court court = GameFlow.Flow.canvas_Login.canvas_Court;
		Assert.True(court.GameCommentBtn.activeSelf);
		Game.Click("canvas_Court", "ClickGradePoint");
		Until(() => Game.Texts("canvas_Popup_3").Contains(string.Format(GameFlow.GetStringTex("msgAddAppraisalPoint"), 100)));
		Assert.Equal(GameServer.StartPoint + GameServer.CommentReward, GameFlow.Flow.GamePoint);
		Assert.False(court.GameCommentBtn.activeSelf);

		// The server keeps the rating: the next start's shop has no rate button.
		OpenShop(true, player);
		Assert.False(GameFlow.Flow.canvas_Login.canvas_Court.GameCommentBtn.activeSelf);
	}
}
