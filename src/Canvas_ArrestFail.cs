/// <summary>
/// Failed accusation screen. It plays the failure sound, fills the report with the failure texts
/// and offers the buttons RePointOut and EpisodeGiveUp, which AimManager handles in the Arrest
/// state.
/// </summary>
public class Canvas_ArrestFail : UnityEngine.MonoBehaviour
{
	// Pairs of label and text: 0/1 episode number and name, 2/3 motive, 4/5 process, 6/7 decisive
	// evidence.
	public UnityEngine.UI.Text[] ArrestInfoText = new UnityEngine.UI.Text[8];

	// 0 is the label of EpisodeGiveUp, 1 the label of RePointOut.
	public UnityEngine.UI.Text[] ArrestBtnText = new UnityEngine.UI.Text[2];

	public void ArrestFail()
	{
		// The online answer hides the arrest screen before this call; the local one does not.
		if (GameFlow.Flow.canvas_Arrest != null)
		{
			GameFlow.Flow.canvas_Arrest.gameObject.SetActive(false);
		}
		base.gameObject.SetActive(true);
		// The music pauses as in Canvas_Arrest.SetArrest; a paid re-accusation resumes channel 1.
		SoundManager.Audio.SoundPause(1);
		SoundManager.Audio.SoundPause(2);
		SoundManager.Audio.SoundPlay(3, "sfx_fail", false);
		if (UnityEngine.PlayerPrefs.GetInt("VoiceSound") == 0)
		{
			SoundManager.Audio.SoundPlay(4, "voice_result_fail", false);
		}
		this.ArrestInfoText[0].text = GameFlow.GetStringTex("episode") + CsvLoading.Csv.EpisodeData[GameFlow.Flow.nSelect]["no"].ToString();
		this.ArrestInfoText[1].text = CsvLoading.Csv.EpisodeData[GameFlow.Flow.nSelect]["name"].ToString();
		this.ArrestInfoText[2].text = GameFlow.GetStringTex("motive");
		this.ArrestInfoText[3].text = GameFlow.GetStringTex("motiveFail");
		this.ArrestInfoText[4].text = GameFlow.GetStringTex("process");
		this.ArrestInfoText[5].text = GameFlow.GetStringTex("processFail");
		this.ArrestInfoText[6].text = GameFlow.GetStringTex("decisiveEvidence");
		this.ArrestInfoText[7].text = GameFlow.GetStringTex("decisiveEvidenceFail");
		this.ArrestBtnText[0].text = GameFlow.GetStringTex("btnBack");
		this.ArrestBtnText[1].text = GameFlow.GetStringTex("btnRePointOut");
	}
}
