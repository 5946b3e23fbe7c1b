using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>An episode: the case, its evidence, the menu, pointing out the criminal, the result, the bundles.</summary>
public class EpisodeTests : GameTest
{
	static GameFlow Flow
	{
		get { return GameFlow.Flow; }
	}

	static Dictionary<string, object> FirstCase
	{
		get { return CsvLoading.Csv.EpisodeData[0]; }
	}

	/// <summary>True when the game takes the gaze: no narration, no piece being picked up or thought over.</summary>
	static bool Free()
	{
		if (Flow.gvrMain == null)
			return false;
		return !Guide.bNarration && !Flow.bEvidenceThink && Flow.stEvidencePressName == string.Empty && Guide.EvidenceThink.text == string.Empty && !Flow.bTutorialStart;
	}

	/// <summary>
	/// Gazes at the named object once it is shown and the game takes the gaze, then looks away at
	/// once, as Game.Look does without waiting out the input lock (what follows is seen meanwhile).
	/// </summary>
	static void Gaze(string name)
	{
		Until(() => Shown(name) && Free() && !Flow.AimCheck, 20f);
		Engine.LookAt(name);
		Assert.True(Engine.RunUntil(() => Flow.AimCheck, 5f), name + " not selected\n" + Game.Screen());
		Engine.LookAway();
	}

	/// <summary>
	/// A player signs in, enters the lobby and opens the first case's file on the board: locally
	/// one who has seen the lobby's tutorials, online a new player of the server.
	/// </summary>
	void ChooseFirstCase(bool online = false)
	{
		TutorialsSeen();
		StartToLogin(online);
		Game.Click("canvas_Login", "ClickLogin");
		Game.Click("canvas_UserAgreements", "ClickUserAgreements");
		Game.Click("canvas_UserAgreements", "ClickPersonalInformation");
		Game.Click("canvas_UserAgreements", "ClickNextStep");
		Until(() => Shown("Mode1") && !Shown("canvas_UserAgreements"));
		Game.Click("canvas_Login", "ClickInvestigation");
		Game.Click("canvas_Guide", "ClickHeadPhone");
		Until(() => Engine.ActiveScene == "Office1" && Shown("Start"), 15f);
		Gaze("Start");
		Gaze("ComputerCollider");
		Gaze("Episode");
		Until(() => Shown("canvas_EpisodeInfo_s"));
	}

	/// <summary>Starts the first case from its file on the board, as a player does.</summary>
	void EnterFirstCase(bool online = false)
	{
		ChooseFirstCase(online);
		Gaze("Select");
		Gaze("Confirmation");
		Until(() => Engine.ActiveScene == "Episode00" + FirstCase["no"] && Flow.InGameStep == 1, 15f);
	}

	static string Count(int found)
	{
		return string.Format(GameFlow.GetStringTex("guideCollectDesc"), found, FirstCase["num_evidence"]);
	}

	// The case is set up from its data, and a gaze at a waypoint walks the player there;
	// with the voice off, the waypoint tutorial's caption ends after its fixed time and brings the
	// waypoints back as its voice clip does. A camera path played to a waypoint ends its move.
	[Fact]
	public void CaseIsSetUpAndTheWaypointsMoveThePlayer()
	{
		PlayerPrefs.File = Prefs;
		PlayerPrefs.SetInt("VoiceSound", 1);
		EnterFirstCase();
		Assert.Equal(GameFlow.GameFlowState.InGame, Flow.CurrentGameState);
		Gaze("waypoint2");
		// The move turns the colliders off; arriving turns them back on.
		BoxCollider piece = Engine.FindAny("raycast_sign200").GetComponent<BoxCollider>();
		Assert.False(piece.enabled);
		Until(() => !Shown("waypoint2") && Game.Texts("Navigation").Contains(Count(0)));
		Until(() => piece.enabled, 2f);
		Vector3 waypoint = Engine.FindAny("waypoint2").transform.position;
		Assert.Equal(waypoint.x, Flow.gvrMain.transform.position.x, 3);
		Assert.Equal(waypoint.z, Flow.gvrMain.transform.position.z, 3);
		Assert.False(Shown("waypoint2"));
		Assert.True(Shown("waypoint1") && Shown("waypoint3"));

		CameraBez_Manager paths = Engine.FindAny("CameraManager").GetComponent<CameraBez_Manager>();
		paths.playPath(2, 1);
		Assert.True(paths.getIsMoving());
		Until(() => !paths.getIsMoving(), 2f);
	}

	static string Row(string evNo, string column)
	{
		foreach (Dictionary<string, object> row in CsvLoading.Csv.EvidenceData)
		{
			if (row["ep_id"].ToString() == FirstCase["ep_id"].ToString() && row["ev_no"].ToString() == evNo)
				return row[column].ToString().Replace("_", ",").Replace("\\n", "\n");
		}
		return null;
	}

	// A carried piece is taken by the hand, a static one shows its popup where it lies; the
	// guide counts each, and the piece's thought is told.
	[Fact]
	public void PiecesArePickedUpAndCountedInTheGuide()
	{
		EnterFirstCase();
		Gaze("waypoint2");
		Gaze("raycast_sign200");
		Until(() => Flow.handObj != null && !Shown("raycast_sign200"));
		Until(() => Guide.EvidenceThink.text == Row("200", "desc"));
		Assert.Contains(Count(1), Game.Texts("Navigation"));

		Gaze("waypoint1");
		Gaze("raycast_sign101");
		Until(() => Shown("canvas_EvidencePopup"));
		Assert.Contains(Row("101", "ev_name"), Game.Texts("canvas_EvidencePopup"));
		Assert.Contains(Row("101", "ev_info"), Game.Texts("canvas_EvidencePopup"));
		Assert.Contains(Count(2), Game.Texts("Navigation"));
		Until(() => Guide.EvidenceThink.text == Row("101", "desc"));
	}

	// The menu opens on a gaze, its evidence list holds the pieces found, and a card shows
	// the piece's detail; Menu closes the list, then the menu.
	[Fact]
	public void MenuShowsTheEvidenceListAndADetail()
	{
		EnterFirstCase();
		Gaze("waypoint2");

		// The gaze moving straight from a pressed piece to the menu button releases the piece's outline.
		Material piece = Engine.FindAny("raycast_sign200").GetComponent<Renderer>().material;
		Until(() => Free() && !Flow.AimCheck);
		Engine.LookAt("raycast_sign200");
		Until(() => piece.shader.name == "Outlined/Diffuse", 2f);
		Engine.LookAt("GameMenu");
		Until(() => piece.shader.name != "Outlined/Diffuse", 1f);
		Engine.LookAway();
		Engine.Run(0.3f);

		Gaze("raycast_sign200");
		// A new piece lights the menu button up until the list is seen.
		Gaze("GameMenu2");
		Gaze("Evidence");
		Until(() => Shown("Evidence1"));
		Assert.False(Shown("Evidence2"));
		Gaze("Evidence1");
		Until(() => Shown("canvas_EvidenceInfoPopup"));
		string detail = Game.Texts("canvas_EvidenceInfoPopup");
		Assert.Contains(Row("200", "ev_name"), detail);
		Assert.Contains(Row("200", "ev_info"), detail);
		Assert.Contains(Row("200", "detail1"), detail);

		Gaze("Menu");
		Until(() => Shown("Evidence") && !Shown("canvas_EvidenceInfoPopup"));
		Gaze("Menu");
		Until(() => Shown("GameMenu") && !Shown("Evidence"));
	}

	// The epilogue (shown after a later case's EpisodeEnd; the T key shows it too) ends by
	// itself and takes the player back to the office.
	[Fact]
	public void EpilogueEndsInTheOffice()
	{
		EnterFirstCase();
		Game.Key(KeyCode.T);
		Assert.True(Shown("epilogue"));
		Until(() => Engine.ActiveScene == "Office1" && Shown("ComputerCollider"), 10f);
		Assert.Equal(GameFlow.GameFlowState.EpisodeSelect, Flow.CurrentGameState);
	}

	// EpisodeScene in the menu asks first; Confirmation leaves the case for the office.
	[Fact]
	public void LeavingTheCaseFromTheMenu()
	{
		EnterFirstCase();
		Gaze("GameMenu");
		Gaze("EpisodeScene");
		Assert.Contains(GameFlow.GetStringTex("MsgExitEpisode"), Game.Texts("canvas_Popup_2"));
		Gaze("Confirmation");
		Until(() => Engine.ActiveScene == "Office1" && Shown("ComputerCollider"));
		Assert.Equal(GameFlow.GameFlowState.EpisodeSelect, Flow.CurrentGameState);
		Assert.Equal(0, PlayerPrefs.GetInt("ClearEpisodeCount"));
	}

	/// <summary>Game.Look for one object of a name that several share (the case file's profiles).</summary>
	static void GazeAt(GameObject target)
	{
		Until(() => target.activeInHierarchy && Free() && !Flow.AimCheck);
		Engine.LookAt(target);
		Assert.True(Engine.RunUntil(() => Flow.AimCheck, 5f), target.name + " not selected\n" + Game.Screen());
		Engine.LookAway();
	}

	/// <summary>The menu button, lit (GameMenu2) while a new piece is unseen in the list.</summary>
	static void OpenMenu()
	{
		Until(() => (Shown("GameMenu") || Shown("GameMenu2")) && Free());
		Gaze(Shown("GameMenu") ? "GameMenu" : "GameMenu2");
	}

	/// <summary>Opens the case file from the menu; answers what it shows.</summary>
	static string OpenCaseFile()
	{
		OpenMenu();
		Gaze("PointOut");
		Until(() => Shown("canvas_EpisodeInfo_s"));
		return Game.Texts("canvas_EpisodeInfo_s");
	}

	/// <summary>Picks the person of that name in the case file and points them out.</summary>
	static void PointOut(string person)
	{
		int slot = CsvLoading.Csv.EpisodePersonData.FindIndex(p => p["per_name"].ToString() == person);
		GazeAt(Flow.canvas_EpisodeInfo.EpisodePersonObj[slot]);
		Gaze("Select");
		Assert.Contains(string.Format(GameFlow.GetStringTex("msgPointOut"), person), Game.Texts("canvas_Popup_2"));
		Gaze("Confirmation");
	}

	/// <summary>Walks the first case's rooms and picks up each of its pieces where it lies.</summary>
	static void CollectAll()
	{
		foreach (string step in new string[] { "waypoint2", "raycast_sign200", "waypoint1", "raycast_sign100", "raycast_sign101", "waypoint3", "raycast_sign300" })
			Gaze(step);
	}

	// The first case's tutorial (steps 3-6) guides the player through
	// the rooms and the pieces; the case file then points out the criminal, the congratulation and
	// the case's report follow, and EpisodeEnd goes back to the office with the case kept as solved.
	[Fact]
	public void FirstCaseIsGuidedSolvedAndKept()
	{
		EnterFirstCase();
		Until(() => Guide.Tutorial.text == Dialogue(3));
		Gaze("waypoint2");
		Until(() => Guide.Tutorial.text == Dialogue(4));
		Gaze("raycast_sign200");
		Until(() => Guide.Tutorial.text == Dialogue(5), 15f);
		foreach (string step in new string[] { "waypoint1", "raycast_sign100", "raycast_sign101", "waypoint3", "raycast_sign300" })
			Gaze(step);
		Until(() => Guide.Tutorial.text == Dialogue(6), 15f);
		Assert.Contains(GameFlow.GetStringTex("guidePointoutTit"), Game.Texts("Navigation"));

		string criminal = FirstCase["criminal"].ToString();
		string file = OpenCaseFile();
		Assert.Contains(GameFlow.GetStringTex("phasePointOut"), file);
		Assert.Contains(criminal, file);
		PointOut(criminal);

		Until(() => Shown("canvas_Arrest_con"));
		Assert.Contains(GameFlow.GetStringTex("msgSucResult"), Game.Texts("canvas_Arrest_con"));
		Until(() => GameObject.Find("canvas_Arrest_con").GetComponent<Canvas_ArrestCongratulation>().animator[1].enabled, 3f);
		Until(() => Shown("canvas_Arrest_s2_ep1"), 10f);
		Assert.Contains(FirstCase["criminal_desc"].ToString(), Game.Texts("canvas_Arrest_s2_ep1"));
		Gaze("EpisodeEnd");
		Until(() => Engine.ActiveScene == "Office1" && Shown("ComputerCollider"));
		Assert.Equal(1, PlayerPrefs.GetInt("ClearEpisodeCount"));
		Assert.Equal(1, PlayerPrefs.GetInt("EpisodeResult"));
	}

	// Online, a wrong suspect shows the fail screen; RePointOut asks the server
	// for another try, free on the first case, and opens the case file again; after a second
	// failure EpisodeGiveUp leaves for the office with the case not cleared.
	[Fact]
	public void WrongSuspectFailsThenRePointOutAndGiveUpOnline()
	{
		EnterFirstCase(true);
		CollectAll();
		string wrong = CsvLoading.Csv.PersonData.Find(p => p["ep_id"].ToString() == FirstCase["ep_id"].ToString() && p["per_type"].ToString() != "0" && p["per_name"].ToString() != FirstCase["criminal"].ToString())["per_name"].ToString();
		OpenCaseFile();
		PointOut(wrong);
		Until(() => Shown("canvas_Arrest_fail"));
		string fail = Game.Texts("canvas_Arrest_fail");
		Assert.Contains(GameFlow.GetStringTex("motiveFail"), fail);
		Assert.Contains(GameFlow.GetStringTex("processFail"), fail);

		int points = Flow.GamePoint;
		Gaze("RePointOut");
		Assert.Contains(string.Format(GameFlow.GetStringTex("msgRePointOut"), points) + GameFlow.GetStringTex("msgEp1Free"), Game.Texts("canvas_Popup_2"));
		Gaze("Confirmation");
		Until(() => Shown("canvas_EpisodeInfo_s") && !Shown("canvas_Arrest_fail"));
		Assert.Equal(points, Flow.GamePoint);
		Assert.Contains("\"gamepoint\":" + points, Post("logineditor", Flow.UID));

		PointOut(wrong);
		Until(() => Shown("canvas_Arrest_fail"));
		Gaze("EpisodeGiveUp");
		Assert.Contains(GameFlow.GetStringTex("MsgGiveUp"), Game.Texts("canvas_Popup_2"));
		Gaze("Confirmation");
		Until(() => Engine.ActiveScene == "Office1" && Shown("ComputerCollider"), 15f);
		Assert.Contains("\"episodeclear\":0", Post("logineditor", Flow.UID));
	}

	// At the end of the door's camera path the lobby moves to "EpisodeScene", which loads
	// the case's scene from the episode's asset bundle through AssetBundleManager, added to it;
	// the case is set up once the bundle's loading is over, and it plays.
	[Fact]
	public void CaseSceneIsLoadedFromItsAssetBundle()
	{
		ChooseFirstCase();
		Flow.AimManager.EpisodeSelect_Move();
		Until(() => Engine.ActiveScene == "EpisodeScene" && Shown("CameraManager"));
		Assert.True(Shown("EpisodeBundleLoad") && Shown("waypoint1"));
		Assert.True(Flow.AssetBundleLoad);
		Assert.Equal(0, Flow.InGameStep);
		Until(() => !Flow.AssetBundleLoad && Flow.InGameStep == 1);
		Assert.Contains(GameFlow.GetStringTex("guideWaypointTit"), Game.Texts("Navigation"));
		Gaze("waypoint2");
		Until(() => Flow.CurrentWayPoint == GameFlow.WayPoint.Two && !Shown("waypoint2"));
	}

	// The ep_id scene holds no case: its BundleLoad downloads the bundle named by ep_id from
	// the bundle server (the stand-in on 127.0.0.1) and puts the case it holds in the scene. A
	// bundle the server does not hold ends the loading all the same.
	[Fact]
	public void CaseIsDownloadedFromTheBundleServer()
	{
		ChooseFirstCase();
		Flow.AssetBundleLoad = true;
		BundleLoad missing = new GameObject("BundleLoad").AddComponent<BundleLoad>();
		missing.bundleURL = Game.Server.Url + "AssetBundle/Android/";
		missing.stName = "none";
		Until(() => !Flow.AssetBundleLoad, 5f);

		// What AimManager.EpisodeMove and EpisodeMove do: the bundle's loading holds the case's
		// setup, and the scene named by ep_id is loaded.
		Flow.AssetBundleLoad = true;
		SceneManager.LoadSceneAsync(FirstCase["ep_id"].ToString());
		Until(() => Engine.ActiveScene == FirstCase["ep_id"].ToString() && Shown("BundleLoad"));
		Until(() => Shown(FirstCase["ep_id"] + "(Clone)") && Shown("CameraManager"));
		Until(() => !Flow.AssetBundleLoad && Flow.InGameStep == 1);
		Gaze("waypoint2");
		Until(() => Flow.CurrentWayPoint == GameFlow.WayPoint.Two && !Shown("waypoint2"));
	}
}
