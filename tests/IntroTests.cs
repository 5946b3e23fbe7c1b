/*
 * Drives the start screens by clicking named canvases and checks what they show and what they
 * store in PlayerPrefs. Each test first starts the game through the GameTest helpers. It then
 * alternates Game.Click calls with Until waits, so the next step runs only once the condition it
 * needs holds. Expected texts come from GameFlow.GetStringTex, so the checks follow the string
 * table rather than fixed wording. SignIn holds the clicks of a complete local sign-in with both
 * boxes ticked, and several tests share it.
 */
using UnityEngine;
using Xunit;

/// <summary>The touch screens of the start: loading, fiction notice, login, terms, options, exit.</summary>
public class IntroTests : GameTest
{
	/// <summary>
	/// Ticks both boxes before NextStep. With only one ticked, the next step gives a popup and no
	/// id, as TermsNeedBothBoxesBeforeLocalSignIn shows.
	/// </summary>
	static void SignIn()
	{
		Game.Click("canvas_Login", "ClickLogin");
		Game.Click("canvas_UserAgreements", "ClickUserAgreements");
		Game.Click("canvas_UserAgreements", "ClickPersonalInformation");
		Game.Click("canvas_UserAgreements", "ClickNextStep");
	}

	[Fact]
	public void StartShowsLoadingThenFictionNoticeThenLogin()
	{
		Start();
		Until(() => GameObject.Find("canvas_Loading") != null, 3);
		Until(() => Game.Texts("canvas_Logo").Contains(GameFlow.GetStringTex("msgFiction")), 5);
		Until(() => GameObject.Find("canvas_Login") != null, 6);
		// Once the login canvas is there, both earlier screens must already be gone.
		Assert.Null(GameObject.Find("canvas_Loading"));
		Assert.Null(GameObject.Find("canvas_Logo"));
		Until(() => Game.Texts("canvas_Login").Contains(GameFlow.GetStringTex("btnLogin")), 1);
	}

	[Fact]
	public void TermsNeedBothBoxesBeforeLocalSignIn()
	{
		StartToLogin();
		Game.Click("canvas_Login", "ClickLogin");
		Game.Click("canvas_UserAgreements", "ClickUserAgreements");
		Game.Click("canvas_UserAgreements", "ClickNextStep");
		// With only the first box ticked, NextStep gives the AgreeNeedAll popup and stores no id
		// yet.
		Assert.Contains(GameFlow.GetStringTex("AgreeNeedAll"), Game.Texts("canvas_Popup_3"));
		Assert.Equal(string.Empty, PlayerPrefs.GetString("id"));

		// BtnMessage0 only closes the popup. The test then ticks the second box and tries again.
		Game.Click("BtnMessage0");
		Assert.Null(GameObject.Find("canvas_Popup_3"));
		Game.Click("canvas_UserAgreements", "ClickPersonalInformation");
		Game.Click("canvas_UserAgreements", "ClickNextStep");

		Until(() => GameObject.Find("canvas_UserAgreements") == null);
		Assert.NotEqual(string.Empty, PlayerPrefs.GetString("id"));
		Assert.Contains(GameFlow.GetStringTex("msgStart"), Game.Texts("canvas_Login"));
		// A finished local sign-in leaves exactly one episode open, the same count RulesTests
		// finds on a first run.
		Assert.Equal(1, PlayerPrefs.GetInt("OpenEpisodeCount"));
	}

	[Fact]
	public void OnlineSignInReachesTheGameServer()
	{
		StartToLogin(online: true, player: "online-signin");
		SignIn();
		Until(() => GameFlow.Flow.UID != null && GameFlow.Flow.UID.Length > 0);
		Assert.Equal(GameServer.StartPoint, GameFlow.Flow.GamePoint);
		Assert.Contains(GameFlow.GetStringTex("msgStart"), Game.Texts("canvas_Login"));
	}

	[Fact]
	public void LogoutThenOnlineWithdrawalForgetsThePlayer()
	{
		StartToLogin(online: true, player: "withdraws");
		SignIn();
		Until(() => GameFlow.Flow.UID != null && GameFlow.Flow.UID.Length > 0);
		// Kept so that the last sign-in can show the server handed out a different UID after the
		// withdrawal.
		string uid = GameFlow.Flow.UID;

		Game.Click("canvas_Login", "ClickOption");
		Game.Click("canvas_Option", "ClickLogOut");
		// BtnMessage1 is the confirming button of the popups in these tests: logout here, and
		// later withdrawal and exit.
		Game.Click("BtnMessage1");
		Assert.Equal(string.Empty, PlayerPrefs.GetString("id"));
		// The login character is back with its text.
		Assert.Contains(string.Format(GameFlow.GetStringTex("msgLogin"), GameFlow.GetStringTex("btnLogin")), Game.Texts("canvas_Login"));

		SignIn();
		// Logout cleared the id, so waiting for it to be set again makes sure the second sign-in
		// finished before the options open.
		Until(() => PlayerPrefs.GetString("id") != string.Empty);
		Game.Click("canvas_Login", "ClickOption");
		Game.Click("canvas_Option", "ClickLeave");
		Assert.Contains(GameFlow.GetStringTex("msgDropout"), Game.Texts("canvas_Popup_3"));
		Game.Click("BtnMessage1");
		Until(() => PlayerPrefs.GetString("id") == string.Empty);
		Until(() => GameObject.Find("canvas_Login") != null);

		// The server forgot the player: the same sign-in makes a new one.
		SignIn();
		Until(() => GameFlow.Flow.UID != null && GameFlow.Flow.UID.Length > 0 && GameFlow.Flow.UID != uid);
	}

	[Fact]
	public void OptionsSwitchSoundsAndKeepThem()
	{
		StartToLogin();
		SignIn();
		Until(() => PlayerPrefs.GetString("id") != string.Empty);
		Game.Click("canvas_Login", "ClickOption");
		Assert.Contains(GameFlow.GetStringTex("btnBgm"), Game.Texts("canvas_Option"));

		// One click on each switch stores 1 and mutes SoundManager.Sound entries 0, 2 and 3 for
		// background, effect and voice.
		Game.Click("canvas_Option", "ClickBGSound");
		Game.Click("canvas_Option", "ClickEffectSound");
		Game.Click("canvas_Option", "ClickVoiceSound");
		Assert.Equal(1, PlayerPrefs.GetInt("BGSound"));
		Assert.Equal(1, PlayerPrefs.GetInt("EffectSound"));
		Assert.Equal(1, PlayerPrefs.GetInt("VoiceSound"));
		Assert.True(SoundManager.Sound[0].mute);
		Assert.True(SoundManager.Sound[2].mute);
		Assert.True(SoundManager.Sound[3].mute);

		// A second click switches the background sound back, storing 0 and unmuting entry 0.
		Game.Click("canvas_Option", "ClickBGSound");
		Assert.Equal(0, PlayerPrefs.GetInt("BGSound"));
		Assert.False(SoundManager.Sound[0].mute);

		// A new start of the game mutes what was switched off.
		StartToLogin();
		Assert.False(SoundManager.Sound[0].mute);
		Assert.True(SoundManager.Sound[2].mute);
		Assert.True(SoundManager.Sound[3].mute);
	}

	[Fact]
	public void ExitFromTheTitleQuitsAfterConfirming()
	{
		StartToLogin();
		Game.Click("canvas_Login", "ClickGameEnd");
		Assert.Contains(GameFlow.GetStringTex("msgExit"), Game.Texts("canvas_Popup_3"));
		// Checked false first, so the test shows that ClickGameEnd alone does not quit until the
		// popup is confirmed.
		Assert.False(Engine.QuitRequested);
		Game.Click("BtnMessage1");
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void PrologueShowsItsTextsAndSkipLeadsToTheLobby()
	{
		Start(scene: "StartScene");
		// After one frame the start scene must already show the desc text of the first prologue
		// row.
		Engine.Frame();
		Assert.Contains(CsvLoading.Csv.PrologueData[0]["desc"].ToString(), Game.Texts("StartSceneGameObject"));
		Until(() => GameObject.Find("Skip") != null, 9);
		Assert.True(Game.Look("Skip"));
		Until(() => Engine.ActiveScene == "Office1", 3);
	}
}
