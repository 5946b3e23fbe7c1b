/// <summary>
/// Builds the arrest result screen for the episode selected in GameFlow.Flow.nSelect. SetArrest and
/// ArrestResult fill images, localized labels and sounds from that episode's CSV rows, and from the
/// suspect in AimManager.PersonSelect, choosing success or failure content by their flag.
/// ArrestSuccess sends the outcome to the server or to LocalData after a half-second coroutine
/// delay. ArrestResult hides the evidence animation object, and a later SetAni shows it again 2.1
/// seconds on. SetArrest also writes progress values into GameFlow.Flow.EpisodeType.
/// </summary>
public class Canvas_Arrest : UnityEngine.MonoBehaviour
{
	public UnityEngine.Animator[] animator = new UnityEngine.Animator[3];

	/// <summary>
	/// Index 0 is shown for a successful arrest and index 1 for a failed one, never both.
	/// </summary>
	public UnityEngine.GameObject[] TypeObj = new UnityEngine.GameObject[2];

	public UnityEngine.UI.Image ArrestCharacter;

	public UnityEngine.UI.Image Arrest;

	public UnityEngine.UI.Image ArrestReport;

	public UnityEngine.UI.Image KillEvidence;

	public UnityEngine.UI.Image Suspect;

	public UnityEngine.UI.Image ArrestType;

	public UnityEngine.UI.Image DecisiveEvidence;

	public UnityEngine.GameObject DecisiveEvidenceAniObj;

	/// <summary>
	/// Entries are filled in adjacent pairs with identical text (0/1, 2/3 and so on up to 14/15);
	/// only 6-7, 10-11 and 14-15 depend on the outcome.
	/// </summary>
	public UnityEngine.UI.Text[] ArrestInfoText = new UnityEngine.UI.Text[16];

	/// <summary>
	/// Entries 0 and 1 both get the back label; entry 2 gets the re-point-out label.
	/// </summary>
	public UnityEngine.UI.Text[] ArrestBtnText = new UnityEngine.UI.Text[3];

	/// <summary>
	/// Set by the first ArrestSuccess call and never cleared here, so the progress click goes to
	/// the server at most once per component instance.
	/// </summary>
	public bool bCheck;

	/// <summary>
	/// Holds the outcome between ArrestSuccess and its coroutine, which is started by name and
	/// takes no argument.
	/// </summary>
	public bool arrest;

	public void ArrestSuccess(bool barrest)
	{
		if (!this.bCheck)
		{
			if (!GameFlow.Flow.bLocalData)
			{
				TheLostServer.Instance.EpProgressClick(GameFlow.Flow.nSelect);
			}
			this.bCheck = true;
		}
		this.arrest = barrest;
		// Each call starts a new coroutine, so calling twice reports the clear result twice.
		this.StartCoroutine("ArrestSuccessResult");
	}

	private System.Collections.IEnumerator ArrestSuccessResult()
	{
		// Uses scaled time, so a time scale of zero stalls the report.
		yield return new UnityEngine.WaitForSeconds(0.5f);
		// Both outcomes take the same route: the server when not using local data, otherwise
		// LocalData, passing the outcome flag.
		if (this.arrest)
		{
			if (!GameFlow.Flow.bLocalData)
			{
				TheLostServer.Instance.EpClearClick(true);
			}
			else
			{
				LocalData.Instance.EpisodePointOut(true);
			}
		}
		else if (!GameFlow.Flow.bLocalData)
		{
			TheLostServer.Instance.EpClearClick(false);
		}
		else
		{
			LocalData.Instance.EpisodePointOut(false);
		}
		yield break;
	}

	public void ArrestResult(bool arrest)
	{
		// Both type objects are hidden first so only the one picked below stays visible; the
		// evidence animation stays hidden until SetAni.
		this.TypeObj[0].SetActive(false);
		this.TypeObj[1].SetActive(false);
		this.DecisiveEvidenceAniObj.SetActive(false);
		// Example: if the row's "no" is 2, the label is the localized "episode" string followed
		// directly by "2", with no separator added.
		this.ArrestInfoText[0].text = GameFlow.GetStringTex("episode") + CsvLoading.Csv.EpisodeData[GameFlow.Flow.nSelect]["no"].ToString();
		this.ArrestInfoText[1].text = GameFlow.GetStringTex("episode") + CsvLoading.Csv.EpisodeData[GameFlow.Flow.nSelect]["no"].ToString();
		this.ArrestInfoText[2].text = CsvLoading.Csv.EpisodeData[GameFlow.Flow.nSelect]["name"].ToString();
		this.ArrestInfoText[3].text = CsvLoading.Csv.EpisodeData[GameFlow.Flow.nSelect]["name"].ToString();
		this.ArrestInfoText[4].text = GameFlow.GetStringTex("motive");
		this.ArrestInfoText[5].text = GameFlow.GetStringTex("motive");
		this.ArrestInfoText[8].text = GameFlow.GetStringTex("process");
		this.ArrestInfoText[9].text = GameFlow.GetStringTex("process");
		this.ArrestInfoText[12].text = GameFlow.GetStringTex("decisiveEvidence");
		this.ArrestInfoText[13].text = GameFlow.GetStringTex("decisiveEvidence");
		this.ArrestBtnText[0].text = GameFlow.GetStringTex("btnBack");
		this.ArrestBtnText[1].text = GameFlow.GetStringTex("btnBack");
		this.ArrestBtnText[2].text = GameFlow.GetStringTex("btnRePointOut");
		if (arrest)
		{
			this.TypeObj[0].SetActive(true);
			// The folder comes from the atlas name in the first evidence row, and the file is "ev"
			// plus the episode's process image id.
			this.KillEvidence.material = UnityEngine.Resources.Load<UnityEngine.Material>("Canvas/Episode/" + CsvLoading.Csv.GetEpisodeEvidenceData[0]["ev_atlas"].ToString() + "/ev" + CsvLoading.Csv.EpisodeData[GameFlow.Flow.nSelect]["process_img"].ToString());
			this.Suspect.material = UnityEngine.Resources.Load<UnityEngine.Material>("Canvas/Episode/Ep" + CsvLoading.Csv.EpisodeData[GameFlow.Flow.nSelect]["no"].ToString() + "/" + CsvLoading.Csv.EpisodePersonData[GameFlow.Flow.AimManager.PersonSelect]["per_img"].ToString());
			this.DecisiveEvidence.material = UnityEngine.Resources.Load<UnityEngine.Material>("Canvas/Episode/" + CsvLoading.Csv.GetEpisodeEvidenceData[0]["ev_atlas"].ToString() + "/ev" + CsvLoading.Csv.EpisodeData[GameFlow.Flow.nSelect]["decisive_img"].ToString());
			this.ArrestType.material = UnityEngine.Resources.Load<UnityEngine.Material>("Canvas/Arrest/ArrestSuccess");
			// Stored text encodes commas as underscores and line breaks as the two characters
			// backslash and n; for example "a_b\nc" becomes "a,b", a newline, then "c".
			this.ArrestInfoText[6].text = CsvLoading.Csv.EpisodeData[GameFlow.Flow.nSelect]["criminal_desc"].ToString().Replace("_", ",").Replace("\\n", "\n");
			this.ArrestInfoText[7].text = CsvLoading.Csv.EpisodeData[GameFlow.Flow.nSelect]["criminal_desc"].ToString().Replace("_", ",").Replace("\\n", "\n");
			this.ArrestInfoText[10].text = CsvLoading.Csv.EpisodeData[GameFlow.Flow.nSelect]["process_desc"].ToString().Replace("_", ",").Replace("\\n", "\n");
			this.ArrestInfoText[11].text = CsvLoading.Csv.EpisodeData[GameFlow.Flow.nSelect]["process_desc"].ToString().Replace("_", ",").Replace("\\n", "\n");
			this.ArrestInfoText[14].text = CsvLoading.Csv.EpisodeData[GameFlow.Flow.nSelect]["decisive_desc"].ToString().Replace("_", ",").Replace("\\n", "\n");
			this.ArrestInfoText[15].text = CsvLoading.Csv.EpisodeData[GameFlow.Flow.nSelect]["decisive_desc"].ToString().Replace("_", ",").Replace("\\n", "\n");
			// Effect on channel 3 and voice on channel 4, neither looped.
			SoundManager.Audio.SoundPlay(3, "sfx_complete", false);
			SoundManager.Audio.SoundPlay(4, "voice_result_success", false);
		}
		else
		{
			this.TypeObj[1].SetActive(true);
			// Failure shows the same placeholder material on all three evidence images.
			this.KillEvidence.material = UnityEngine.Resources.Load<UnityEngine.Material>("Canvas/Arrest/Arrest_picques");
			this.Suspect.material = UnityEngine.Resources.Load<UnityEngine.Material>("Canvas/Arrest/Arrest_picques");
			this.DecisiveEvidence.material = UnityEngine.Resources.Load<UnityEngine.Material>("Canvas/Arrest/Arrest_picques");
			this.ArrestType.material = UnityEngine.Resources.Load<UnityEngine.Material>("Canvas/Arrest/ArrestFail");
			this.ArrestInfoText[6].text = GameFlow.GetStringTex("motiveFail");
			this.ArrestInfoText[7].text = GameFlow.GetStringTex("motiveFail");
			this.ArrestInfoText[10].text = GameFlow.GetStringTex("processFail");
			this.ArrestInfoText[11].text = GameFlow.GetStringTex("processFail");
			this.ArrestInfoText[14].text = GameFlow.GetStringTex("decisiveEvidenceFail");
			this.ArrestInfoText[15].text = GameFlow.GetStringTex("decisiveEvidenceFail");
		}
	}

	public void SetAni()
	{
		this.StartCoroutine("Ani");
	}

	private System.Collections.IEnumerator Ani()
	{
		// ArrestResult hides this object, so the delay sets when it reappears.
		yield return new UnityEngine.WaitForSeconds(2.1f);
		this.DecisiveEvidenceAniObj.SetActive(true);
		yield break;
	}

	public void SetArrest(bool arrest)
	{
		this.TypeObj[0].SetActive(false);
		this.TypeObj[1].SetActive(false);
		// Channels 1 and 2 are paused before the result sounds play on 3 and 4.
		SoundManager.Audio.SoundPause(1);
		SoundManager.Audio.SoundPause(2);
		string perImg = CsvLoading.Csv.EpisodePersonData[GameFlow.Flow.AimManager.PersonSelect]["per_img"].ToString();
		// The full-body image name is the profile image name with "Profile" removed; for example
		// "Per01Profile" loads "Canvas/Episode/Ep<no>/Per01".
		this.ArrestCharacter.material = UnityEngine.Resources.Load<UnityEngine.Material>("Canvas/Episode/Ep" + CsvLoading.Csv.EpisodeData[GameFlow.Flow.nSelect]["no"].ToString() + "/" + perImg.Replace("Profile", string.Empty));
		this.ArrestCharacter.gameObject.SetActive(true);
		if (arrest)
		{
			this.TypeObj[0].SetActive(true);
			this.Arrest.material = UnityEngine.Resources.Load<UnityEngine.Material>("Canvas/Arrest/ArrestSuccess");
			this.ArrestReport.material = UnityEngine.Resources.Load<UnityEngine.Material>("Canvas/Arrest/SuccessReport");
			SoundManager.Audio.SoundPlay(3, "sfx_complete", false);
			SoundManager.Audio.SoundPlay(4, "voice_result_success", false);
			// Slots are fixed indices 0 to 2 keyed by episode id, not by nSelect. A success sets
			// its slot to 4 and raises the next slot from 0 to 1 only if it is still 0. Episode
			// 203 has no next slot.
			switch (CsvLoading.Csv.EpisodeData[GameFlow.Flow.nSelect]["ep_id"].ToString())
			{
			case "201":
				GameFlow.Flow.EpisodeType[0] = 4;
				if (GameFlow.Flow.EpisodeType[1] == 0)
				{
					GameFlow.Flow.EpisodeType[1] = 1;
				}
				break;
			case "202":
				GameFlow.Flow.EpisodeType[1] = 4;
				if (GameFlow.Flow.EpisodeType[2] == 0)
				{
					GameFlow.Flow.EpisodeType[2] = 1;
				}
				break;
			case "203":
				GameFlow.Flow.EpisodeType[2] = 4;
				break;
			}
		}
		else
		{
			this.TypeObj[1].SetActive(true);
			this.Arrest.material = UnityEngine.Resources.Load<UnityEngine.Material>("Canvas/Arrest/ArrestFail");
			this.ArrestReport.material = UnityEngine.Resources.Load<UnityEngine.Material>("Canvas/Arrest/FailReport");
			SoundManager.Audio.SoundPlay(3, "sfx_fail", false);
			SoundManager.Audio.SoundPlay(4, "voice_result_fail", false);
			// Failure marks the selected slot 2 unless it is already 4, so failing an episode that
			// was cleared before does not lower its value.
			if (GameFlow.Flow.EpisodeType[GameFlow.Flow.nSelect] != 4)
			{
				GameFlow.Flow.EpisodeType[GameFlow.Flow.nSelect] = 2;
			}
		}
	}

	private void ClickClose()
	{
		// Stops the effect channel that the result sounds use.
		SoundManager.Audio.SoundPause(3);
	}
}
