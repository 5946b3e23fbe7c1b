/*
 * Drives an episode case-file panel that shows the people of the currently selected episode, read
 * from CSV tables. Both SetEpisodeInfo overloads take the PersonData rows whose ep_id matches the
 * ep_id of EpisodeData[GameFlow.Flow.nSelect], place them into five fixed slots in table order,
 * and select slot 0 first. SetPersonlInfo and SetDetailInfo then switch the highlighted person,
 * reading rows from the shared CsvLoading.Csv.EpisodePersonData list by slot index. Game state and
 * AllEvidenceGet decide the header text and whether the investigate or point-out controls appear.
 * Confirmation popups go through the shared GameFlow.Flow.canvas_Popup, which is created on first
 * use.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class Canvas_EpisodeInfo : MonoBehaviour
{
	public Image EpisodeInfo;

	public Image[] EpisodePerson = new Image[5];

	public GameObject[] EpisodePersonSelect = new GameObject[5];

	public Image EpisodePersonInfo;

	public string[] EpisodePersonDetail = new string[5];

	public Text Point;

	public Text TitleText;

	public GameObject PointOutObj;

	public GameObject EpisodeCompletedCoverObj;

	public int nSelectNum;

	public Image EpisodeSelectBg;

	public Image EpisodePersonImage;

	public GameObject[] TypeObj = new GameObject[2];

	public GameObject[] EpisodeInfoColliderObj = new GameObject[7];

	public GameObject[] EpisodeSelectBtn = new GameObject[2];

	public bool[] EpisodeSelectCheck = new bool[2];

	/// <summary>
	/// Index roles as this class uses them: 0 and 1 hold the episode label, 2 and 3 the phase
	/// header, 4 to 7 the name/age, job, relation and info of the selected person, and 8 and 9 the
	/// case-file label.
	/// </summary>
	public Text[] EpisodePersonInfoText = new Text[10];

	public GameObject[] EpisodePersonObj = new GameObject[5];

	public Animator EpisodeInfoAni;

	public Animator EpisodeFileAni;

	public Animator[] EpisodeProfileAni = new Animator[5];

	/// <summary>
	/// Marks which profile slot is highlighted; after SetPersonlInfo at most one entry is true.
	/// </summary>
	public bool[] EpisodePersonSelectCheck = new bool[5];

	/// <summary>
	/// Records which person slots have been opened in the episode with ep_id "201"; both
	/// SetEpisodeInfo overloads clear it.
	/// </summary>
	public bool[] EpisodePersonOpenCheck = new bool[5];

	public GameObject[] EpisodePersonOpenCheckObj = new GameObject[5];

	public GameObject BtnObj;

	public GameObject BtnImgObj;

	public Text BtnText;

	public GameObject[] EpisodePointOutSelect = new GameObject[5];

	/// <summary>
	/// Only the two-argument SetEpisodeInfo assigns this.
	/// </summary>
	private Dictionary<string, object> EpisodeData = new Dictionary<string, object>();

	public void SetEpisodeInfo(Dictionary<string, object> episodeData)
	{
		// Resets the file animator to its normal clip and then disables it, so it stays idle until
		// EpisodeFileAniSet enables it and plays the open clip.
		this.EpisodeFileAni.Play("Epd_file_nomal");
		this.EpisodeFileAni.enabled = false;
		// Opened-person markers are shown only for ep_id "201" in the episode-select state; for
		// any other episode they are hidden.
		for (int i = 0; i < 5; i++)
		{
			this.EpisodePersonOpenCheck[i] = false;
			if (CsvLoading.Csv.EpisodeData[GameFlow.Flow.nSelect]["ep_id"].ToString() == "201")
			{
				if (GameFlow.Flow.CurrentGameState == GameFlow.GameFlowState.EpisodeSelect)
				{
					this.EpisodePersonOpenCheckObj[i].SetActive(true);
				}
			}
			else
			{
				this.EpisodePersonOpenCheckObj[i].SetActive(false);
			}
		}
		for (int j = 0; j < 5; j++)
		{
			this.EpisodeProfileAni[j].enabled = false;
			this.EpisodePointOutSelect[j].SetActive(false);
			this.EpisodePersonSelectCheck[j] = false;
		}
		this.EpisodeInfoAni.enabled = true;
		this.EpisodeInfoAni.Play("Epd_openani");
		this.EpisodePersonInfoText[0].text = GameFlow.GetStringTex("episode") + CsvLoading.Csv.EpisodeData[GameFlow.Flow.nSelect]["no"];
		this.EpisodePersonInfoText[1].text = GameFlow.GetStringTex("episode") + CsvLoading.Csv.EpisodeData[GameFlow.Flow.nSelect]["no"];
		for (int k = 0; k < 5; k++)
		{
			this.EpisodePersonObj[k].SetActive(false);
		}
		// EpisodePersonData is rebuilt on every call, so its indices always match the slot numbers
		// assigned below. There must be at most five matching persons, because slot indexes the
		// five-element arrays.
		CsvLoading.Csv.EpisodePersonData.Clear();
		int slot = 0;
		if (CsvLoading.Csv.EpisodePersonData.Count == 0)
		{
			for (int l = 0; l < CsvLoading.Csv.PersonData.Count; l++)
			{
				if (string.Equals(CsvLoading.Csv.PersonData[l]["ep_id"].ToString(), CsvLoading.Csv.EpisodeData[GameFlow.Flow.nSelect]["ep_id"].ToString()))
				{
					CsvLoading.Csv.EpisodePersonData.Add(CsvLoading.Csv.PersonData[l]);
					this.EpisodePersonObj[slot].SetActive(true);
					this.EpisodePersonObj[slot].GetComponent<Canvas_PersonInfo>().SetInfo(slot);
					// The first matching person is preselected, which matches the "Epd_cha_on"
					// clip that EpisodeFileAniSet plays for slot 0.
					if (slot == 0)
					{
						this.EpisodePersonSelectCheck[0] = true;
						if (CsvLoading.Csv.EpisodeData[GameFlow.Flow.nSelect]["ep_id"].ToString() == "201")
						{
							this.EpisodePersonOpenCheck[0] = true;
							this.EpisodePersonOpenCheckObj[0].SetActive(false);
						}
						// Underscores in CSV text become commas and literal backslash-n sequences
						// become line breaks, so a value such as "a_b\\nc" shows as "a,b" followed
						// by "c" on the next line.
						this.EpisodePersonInfoText[4].text = string.Format(GameFlow.GetStringTex("personName"), CsvLoading.Csv.PersonData[l]["per_name"].ToString(), CsvLoading.Csv.PersonData[l]["per_age"].ToString().Replace("_", ",").Replace("\\n", "\n"));
						this.EpisodePersonInfoText[5].text = string.Format(GameFlow.GetStringTex("personJob"), CsvLoading.Csv.PersonData[l]["per_job"].ToString().Replace("_", ",").Replace("\\n", "\n"));
						this.EpisodePersonInfoText[6].text = string.Format(GameFlow.GetStringTex("personRelation"), CsvLoading.Csv.PersonData[l]["per_connect"].ToString().Replace("_", ",").Replace("\\n", "\n"));
						this.EpisodePersonInfoText[7].text = CsvLoading.Csv.PersonData[l]["per_info"].ToString().Replace("_", ",").Replace("\\n", "\n");
						string perImg = CsvLoading.Csv.PersonData[l]["per_img"].ToString();
						// Loads every sprite under "Canvas/Episode/Ep{no}/{no}", then picks the
						// one whose name equals per_img with "Profile" removed. For example, a
						// per_img of "XProfile" matches a sprite named "X". If nothing matches,
						// the previous portrait stays.
						Sprite[] sprites = Resources.LoadAll<Sprite>(string.Concat(new object[]
						{
							"Canvas/Episode/Ep",
							CsvLoading.Csv.EpisodeData[GameFlow.Flow.nSelect]["no"],
							"/",
							CsvLoading.Csv.EpisodeData[GameFlow.Flow.nSelect]["no"]
						}));
						for (int m = 0; m < sprites.Length; m++)
						{
							if (sprites[m].name == perImg.Replace("Profile", string.Empty))
							{
								this.EpisodePersonImage.sprite = sprites[m];
								break;
							}
						}
					}
					slot++;
				}
			}
		}
		if (GameFlow.Flow.CurrentGameState == GameFlow.GameFlowState.EpisodeSelect)
		{
			this.EpisodePersonInfoText[2].text = GameFlow.GetStringTex("Information");
			this.EpisodePersonInfoText[3].text = GameFlow.GetStringTex("Information");
			this.BtnObj.SetActive(true);
			this.BtnImgObj.SetActive(true);
			this.BtnText.text = GameFlow.GetStringTex("btnInvestigation");
		}
		else if (GameFlow.Flow.CurrentGameState == GameFlow.GameFlowState.InGame)
		{
			// Once all evidence has been collected in game, the panel switches to point-out mode.
			// The main button stays hidden until SetPersonlInfo selects a slot other than 0.
			if (GameFlow.Flow.AllEvidenceGet)
			{
				this.EpisodePersonInfoText[2].text = GameFlow.GetStringTex("phasePointOut");
				this.EpisodePersonInfoText[3].text = GameFlow.GetStringTex("phasePointOut");
				this.BtnObj.SetActive(false);
				this.BtnImgObj.SetActive(false);
				this.BtnText.text = GameFlow.GetStringTex("phasePointOut");
				if (CsvLoading.Csv.EpisodeData[GameFlow.Flow.nSelect]["ep_id"].ToString() == "201")
				{
					GameObject.Find("CameraManager").GetComponent<ArrowGuide>().EpisodePointOut = true;
				}
			}
			else
			{
				this.EpisodePersonInfoText[2].text = GameFlow.GetStringTex("Information");
				this.EpisodePersonInfoText[3].text = GameFlow.GetStringTex("Information");
				this.BtnObj.SetActive(false);
				this.BtnImgObj.SetActive(false);
			}
		}
		this.EpisodePersonInfoText[8].text = GameFlow.GetStringTex("CaseFile");
		this.EpisodePersonInfoText[9].text = GameFlow.GetStringTex("CaseFile");
		// Coroutines here are started by name, so renaming a coroutine method stops it from
		// running without any compile error.
		base.StartCoroutine("EpisodeFileAniSet");
		// Tutorial step 2 is shown only while its flag is still false.
		if (!GameFlow.Flow.Tutorial[2])
		{
			base.StartCoroutine("TutorialCheck");
		}
	}

	/// <summary>
	/// Waits 0.6 seconds, which lets the info-open animation play, then hands control from the info
	/// animator to the file animator and enables every profile animator. Only slot 0 gets the "on"
	/// clip.
	/// </summary>
	private IEnumerator EpisodeFileAniSet()
	{
		yield return new WaitForSeconds(0.6f);
		SoundManager.Audio.SoundPlay(3, "sfx_book", false);
		this.EpisodeInfoAni.enabled = false;
		this.EpisodeFileAni.enabled = true;
		this.EpisodeFileAni.Play("Epd_file_open");
		for (int i = 0; i < 5; i++)
		{
			this.EpisodeProfileAni[i].enabled = true;
			if (i == 0)
			{
				this.EpisodeProfileAni[i].Play("Epd_cha_on");
			}
		}
		yield break;
	}

	/// <summary>
	/// Switches the highlighted person to slot num. Every other highlighted slot plays the "off"
	/// clip and loses its point-out marker. The "on" clip plays only if num was not already
	/// selected, so clicking the same person again does not restart it. The text and portrait are
	/// then refilled from EpisodePersonData[num], which SetEpisodeInfo or SelectPointOut must have
	/// filled.
	/// </summary>
	public void SetPersonlInfo(int num)
	{
		for (int i = 0; i < 5; i++)
		{
			if (this.EpisodePersonSelectCheck[i] && i != num)
			{
				this.EpisodeProfileAni[i].Play("Epd_cha_off");
				this.EpisodePersonSelectCheck[i] = false;
				this.EpisodePointOutSelect[i].SetActive(false);
			}
		}
		if (!this.EpisodePersonSelectCheck[num])
		{
			this.EpisodeProfileAni[num].Play("Epd_cha_on");
		}
		this.EpisodePersonSelectCheck[num] = true;
		if (CsvLoading.Csv.EpisodeData[GameFlow.Flow.nSelect]["ep_id"].ToString() == "201")
		{
			this.EpisodePersonOpenCheck[num] = true;
			this.EpisodePersonOpenCheckObj[num].SetActive(false);
		}
		this.EpisodePersonInfoText[4].text = string.Format(GameFlow.GetStringTex("personName"), CsvLoading.Csv.EpisodePersonData[num]["per_name"].ToString(), CsvLoading.Csv.EpisodePersonData[num]["per_age"].ToString().Replace("_", ",").Replace("\\n", "\n"));
		this.EpisodePersonInfoText[5].text = string.Format(GameFlow.GetStringTex("personJob"), CsvLoading.Csv.EpisodePersonData[num]["per_job"].ToString().Replace("_", ",").Replace("\\n", "\n"));
		this.EpisodePersonInfoText[6].text = string.Format(GameFlow.GetStringTex("personRelation"), CsvLoading.Csv.EpisodePersonData[num]["per_connect"].ToString().Replace("_", ",").Replace("\\n", "\n"));
		this.EpisodePersonInfoText[7].text = CsvLoading.Csv.EpisodePersonData[num]["per_info"].ToString().Replace("_", ",").Replace("\\n", "\n");
		string perImg = CsvLoading.Csv.EpisodePersonData[num]["per_img"].ToString();
		Sprite[] sprites = Resources.LoadAll<Sprite>(string.Concat(new object[]
		{
			"Canvas/Episode/Ep",
			CsvLoading.Csv.EpisodeData[GameFlow.Flow.nSelect]["no"],
			"/",
			CsvLoading.Csv.EpisodeData[GameFlow.Flow.nSelect]["no"]
		}));
		for (int i = 0; i < sprites.Length; i++)
		{
			if (sprites[i].name == perImg.Replace("Profile", string.Empty))
			{
				this.EpisodePersonImage.sprite = sprites[i];
				break;
			}
		}
		// In game, the button is hidden first and then shown only for a slot other than 0 once all
		// evidence is collected, so slot 0 never gets a point-out marker.
		if (GameFlow.Flow.CurrentGameState == GameFlow.GameFlowState.InGame)
		{
			this.BtnObj.SetActive(false);
			this.BtnImgObj.SetActive(false);
			if (num != 0)
			{
				if (GameFlow.Flow.AllEvidenceGet)
				{
					this.BtnObj.SetActive(true);
					this.BtnImgObj.SetActive(true);
					this.EpisodePointOutSelect[num].SetActive(true);
				}
			}
		}
	}

	/// <summary>
	/// Builds the material-based layout for the episode at index num. The person rows, however, are
	/// filtered by GameFlow.Flow.nSelect, not by num.
	/// </summary>
	public void SetEpisodeInfo(Dictionary<string, object> episodeData, int num)
	{
		if (this.Point != null)
		{
			this.Point.text = GameFlow.Flow.GamePoint + GameFlow.GetStringTex("point");
		}
		this.SetBoxCollider(true);
		this.EpisodeData = episodeData;
		// num is zero-based and the resource names use two digits: num 0 gives "Ep01", num 8 gives
		// "Ep09", and num 11 gives "Ep12".
		int episodeNo = num + 1;
		string paddedNo = string.Empty;
		if (episodeNo < 10)
		{
			paddedNo = "0" + episodeNo.ToString();
		}
		else
		{
			paddedNo = episodeNo.ToString();
		}
		this.EpisodeInfo.material = Resources.Load<Material>("Canvas/Episode/Ep" + paddedNo);
		this.EpisodePerson[0].gameObject.SetActive(false);
		this.EpisodePerson[1].gameObject.SetActive(false);
		this.EpisodePerson[2].gameObject.SetActive(false);
		this.EpisodePerson[3].gameObject.SetActive(false);
		this.EpisodePerson[4].gameObject.SetActive(false);
		this.EpisodePersonDetail[0] = string.Empty;
		this.EpisodePersonDetail[1] = string.Empty;
		this.EpisodePersonDetail[2] = string.Empty;
		this.EpisodePersonDetail[3] = string.Empty;
		this.EpisodePersonDetail[4] = string.Empty;
		this.EpisodePersonSelect[0].SetActive(false);
		this.EpisodePersonSelect[1].SetActive(false);
		this.EpisodePersonSelect[2].SetActive(false);
		this.EpisodePersonSelect[3].SetActive(false);
		this.EpisodePersonSelect[4].SetActive(false);
		for (int i = 0; i < 5; i++)
		{
			this.EpisodePerson[i].rectTransform.localScale = Vector3.one;
			this.EpisodePersonOpenCheck[i] = false;
		}
		this.EpisodeCompletedCoverObj.SetActive(false);
		// An EpisodeType of 4 shows the completed cover; ClickEpisodeStart uses the same value to
		// choose its already-complete message.
		if (GameFlow.Flow.EpisodeType[num] == 4)
		{
			this.EpisodeCompletedCoverObj.SetActive(true);
		}
		int slot = 0;
		for (int j = 0; j < CsvLoading.Csv.PersonData.Count; j++)
		{
			if (string.Equals(CsvLoading.Csv.PersonData[j]["ep_id"].ToString(), CsvLoading.Csv.EpisodeData[GameFlow.Flow.nSelect]["ep_id"].ToString()))
			{
				this.EpisodePerson[slot].gameObject.SetActive(true);
				this.EpisodePerson[slot].material = Resources.Load<Material>(string.Concat(new object[]
				{
					"Canvas/Episode/Ep",
					CsvLoading.Csv.EpisodeData[GameFlow.Flow.nSelect]["no"],
					"/",
					CsvLoading.Csv.PersonData[j]["per_img"]
				}));
				this.EpisodePerson[slot].gameObject.GetComponent<Canvas_PersonInfo>().SetInfo(slot);
				if (slot == 0)
				{
					this.EpisodePersonSelect[slot].SetActive(true);
					// The selected slot is enlarged to 1.1 times in x and y; SetDetailInfo resets
					// every slot to 1 before enlarging the new one.
					this.EpisodePerson[slot].rectTransform.localScale = new Vector3(1.1f, 1.1f, 1f);
					this.EpisodePersonOpenCheck[0] = true;
				}
				// Stores each person's detail image name by slot, so SetDetailInfo can load the
				// matching material later. Slots with no person keep the empty string set above.
				this.EpisodePersonDetail[slot] = CsvLoading.Csv.PersonData[j]["detail_img"].ToString();
				slot++;
			}
		}
		// The detail panel starts on slot 0, which is the preselected person.
		this.EpisodePersonInfo.material = Resources.Load<Material>(string.Concat(new object[]
		{
			"Canvas/Episode/Ep",
			CsvLoading.Csv.EpisodeData[GameFlow.Flow.nSelect]["no"],
			"/",
			this.EpisodePersonDetail[0]
		}));
		if (GameFlow.Flow.CurrentGameState == GameFlow.GameFlowState.EpisodeSelect)
		{
			this.TitleText.text = "사건정보";
			this.TypeObj[0].SetActive(true);
			this.TypeObj[1].SetActive(false);
		}
		else if (GameFlow.Flow.CurrentGameState == GameFlow.GameFlowState.InGame)
		{
			// Both in-game branches hide PointOutObj and show TypeObj[1]; they differ only in the
			// title literal.
			if (GameFlow.Flow.AllEvidenceGet)
			{
				this.TitleText.text = "범인지목";
				this.TypeObj[0].SetActive(false);
				this.TypeObj[1].SetActive(true);
				this.PointOutObj.SetActive(false);
			}
			else
			{
				this.TitleText.text = "사건정보";
				this.TypeObj[0].SetActive(false);
				this.TypeObj[1].SetActive(true);
				this.PointOutObj.SetActive(false);
			}
		}
		if (!GameFlow.Flow.Tutorial[2])
		{
			base.StartCoroutine("TutorialCheck");
		}
	}

	/// <summary>
	/// Waits one second, finds and caches GvrMain if it is not cached yet, and sends tutorial row 2
	/// to the Navigation component. PlayerPrefs.GetInt returns 0 for a missing key, so the voice
	/// line also plays when "VoiceSound" has never been saved.
	/// </summary>
	private IEnumerator TutorialCheck()
	{
		yield return new WaitForSeconds(1f);
		if (GameFlow.Flow.gvrMain == null)
		{
			GameFlow.Flow.gvrMain = GameObject.Find("Gvr").GetComponent<GvrMain>();
		}
		GameFlow.Flow.gvrMain.Navigation.GetComponent<Navigation>().SetTutorialInfo(CsvLoading.Csv.TutorialData[2]["dialogue"].ToString(), 2);
		if (PlayerPrefs.GetInt("VoiceSound") == 0)
		{
			SoundManager.Audio.SoundOn(4);
			SoundManager.Audio.SoundPlay(4, CsvLoading.Csv.TutorialData[2]["sfx"].ToString(), false);
		}
		yield break;
	}

	/// <summary>
	/// Shows the detail material of slot num and enlarges that slot. In game, PointOutObj appears
	/// only for a slot other than 0 after all evidence is collected, which mirrors the rule in
	/// SetPersonlInfo.
	/// </summary>
	public void SetDetailInfo(int num)
	{
		this.EpisodePersonInfo.material = Resources.Load<Material>(string.Concat(new object[]
		{
			"Canvas/Episode/Ep",
			CsvLoading.Csv.EpisodeData[GameFlow.Flow.nSelect]["no"],
			"/",
			this.EpisodePersonDetail[num]
		}));
		for (int i = 0; i < 5; i++)
		{
			this.EpisodePerson[i].rectTransform.localScale = Vector3.one;
			this.EpisodePersonSelect[i].SetActive(false);
		}
		this.EpisodePerson[num].rectTransform.localScale = new Vector3(1.1f, 1.1f, 1f);
		this.EpisodePersonSelect[num].SetActive(true);
		this.EpisodePersonOpenCheck[num] = true;
		if (GameFlow.Flow.CurrentGameState == GameFlow.GameFlowState.InGame)
		{
			this.PointOutObj.SetActive(false);
			if (num != 0)
			{
				if (GameFlow.Flow.AllEvidenceGet)
				{
					this.PointOutObj.SetActive(true);
				}
			}
		}
	}

	/// <summary>
	/// Opens the OK/Cancel start popup of type Possible. The message changes when the selected
	/// episode's type is 4.
	/// </summary>
	public void ClickEpisodeStart()
	{
		string message = GameFlow.GetStringTex("msgEpStart");
		if (GameFlow.Flow.EpisodeType[GameFlow.Flow.nSelect] == 4)
		{
			message = GameFlow.GetStringTex("msgAlreadyComplete");
		}
		string btnText = GameFlow.GetStringTex("btnOk");
		string btnText2 = GameFlow.GetStringTex("btnCancel");
		// On first use, the popup comes from the scene's "Canvas" CanvasBase. It is scaled 3
		// times, "(Clone)" is removed from its name, and it is cached on GameFlow.Flow so later
		// calls go straight to the else branch.
		if (GameFlow.Flow.canvas_Popup == null)
		{
			GameObject popupObj = GameObject.Find("Canvas").GetComponent<CanvasBase>().canvas_Popup.gameObject;
			popupObj.transform.localScale = new Vector3(3f, 3f, 1f);
			popupObj.name = popupObj.name.Replace("(Clone)", string.Empty);
			GameFlow.Flow.canvas_Popup = popupObj.GetComponent<Canvas_Popup>();
			GameFlow.Flow.canvas_Popup.gameObject.SetActive(true);
			GameFlow.Flow.canvas_Popup.SetPopup(1, 0, btnText, message, btnText2, string.Empty, string.Empty, Canvas_Popup.OpenPopupType.Possible);
		}
		else
		{
			GameFlow.Flow.canvas_Popup.gameObject.SetActive(true);
			GameFlow.Flow.canvas_Popup.SetPopup(1, 0, btnText, message, btnText2, string.Empty, string.Empty, Canvas_Popup.OpenPopupType.Possible);
		}
		// Every call moves the popup to PrefabTransform and turns it to AimAngleY around the
		// vertical axis, so it faces the current aim direction.
		GameFlow.Flow.canvas_Popup.transform.position = GameFlow.Flow.PrefabTransform.position;
		GameFlow.Flow.canvas_Popup.transform.localEulerAngles = new Vector3(0f, GameFlow.Flow.AimAngleY, 0f);
	}

	/// <summary>
	/// Every object in EpisodeInfoColliderObj must carry a BoxCollider, otherwise GetComponent
	/// returns null and the assignment throws.
	/// </summary>
	public void SetBoxCollider(bool active)
	{
		for (int i = 0; i < this.EpisodeInfoColliderObj.Length; i++)
		{
			this.EpisodeInfoColliderObj[i].GetComponent<BoxCollider>().enabled = active;
		}
	}

	/// <summary>
	/// Fills EpisodePersonData from PersonData if it is still empty, so this method also works
	/// after the two-argument SetEpisodeInfo, which never fills that list. nSelectNum stores the
	/// chosen slot, and the popup of type PointOut names that person.
	/// </summary>
	public void SelectPointOut(int num)
	{
		if (CsvLoading.Csv.EpisodePersonData.Count == 0)
		{
			for (int i = 0; i < CsvLoading.Csv.PersonData.Count; i++)
			{
				if (string.Equals(CsvLoading.Csv.PersonData[i]["ep_id"].ToString(), CsvLoading.Csv.EpisodeData[GameFlow.Flow.nSelect]["ep_id"].ToString()))
				{
					CsvLoading.Csv.EpisodePersonData.Add(CsvLoading.Csv.PersonData[i]);
				}
			}
		}
		this.nSelectNum = num;
		string message = string.Format(GameFlow.GetStringTex("msgPointOut"), CsvLoading.Csv.EpisodePersonData[num]["per_name"].ToString());
		string btnText = GameFlow.GetStringTex("btnOk");
		string btnText2 = GameFlow.GetStringTex("btnCancel");
		// This uses the same lazy popup lookup and caching as ClickEpisodeStart, but the popup is
		// not moved or rotated here.
		if (GameFlow.Flow.canvas_Popup == null)
		{
			GameObject popupObj = GameObject.Find("Canvas").GetComponent<CanvasBase>().canvas_Popup.gameObject;
			popupObj.transform.localScale = new Vector3(3f, 3f, 1f);
			popupObj.name = popupObj.name.Replace("(Clone)", string.Empty);
			GameFlow.Flow.canvas_Popup = popupObj.GetComponent<Canvas_Popup>();
			GameFlow.Flow.canvas_Popup.gameObject.SetActive(true);
			GameFlow.Flow.canvas_Popup.SetPopup(1, 0, btnText, message, btnText2, string.Empty, string.Empty, Canvas_Popup.OpenPopupType.PointOut);
		}
		else
		{
			GameFlow.Flow.canvas_Popup.gameObject.SetActive(true);
			GameFlow.Flow.canvas_Popup.SetPopup(1, 0, btnText, message, btnText2, string.Empty, string.Empty, Canvas_Popup.OpenPopupType.PointOut);
		}
	}

	public void SetActive()
	{
		base.StartCoroutine("RePointOutSetAni");
	}

	/// <summary>
	/// Waits 0.01 seconds, then replays the file-open clip.
	/// </summary>
	private IEnumerator RePointOutSetAni()
	{
		yield return new WaitForSeconds(0.01f);
		this.EpisodeFileAni.Play("Epd_file_open");
		yield break;
	}
}
