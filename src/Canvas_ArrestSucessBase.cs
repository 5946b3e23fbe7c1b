/// <summary>
/// Success report of one episode, shared by Canvas_ArrestSucess_EP1 to EP3. It fills the report
/// from that episode's EpisodeData row and a page of its notes, and offers the buttons EpisodeEnd
/// and Close, which AimManager handles in the Arrest state.
/// </summary>
public class Canvas_ArrestSucessBase : UnityEngine.MonoBehaviour
{
	// Pairs of label and text: 0/1 episode number and name, 2/3 motive, 4/5 process, 6/7 decisive
	// evidence.
	public UnityEngine.UI.Text[] ArrestInfoText = new UnityEngine.UI.Text[8];

	// The lines of the note page shown, in page_order from 1.
	public UnityEngine.UI.Text[] NoteText = new UnityEngine.UI.Text[4];

	// The label of EpisodeEnd.
	public UnityEngine.UI.Text ArrestBtnText;

	/// <summary>
	/// Shows the report of the episode at row index episode of EpisodeData. The notes are those of
	/// page 1, type 0 of the episode's ep_id in EpisodeNoteData.
	/// </summary>
	protected void SetArrestSucess(int episode)
	{
		System.Collections.Generic.Dictionary<string, object> data = CsvLoading.Csv.EpisodeData[episode];
		// The online answer hides the arrest screen before the congratulation; the local one does
		// not.
		if (GameFlow.Flow.canvas_Arrest != null)
		{
			GameFlow.Flow.canvas_Arrest.gameObject.SetActive(false);
		}
		base.gameObject.SetActive(true);
		this.ArrestInfoText[0].text = GameFlow.GetStringTex("episode") + data["no"].ToString();
		this.ArrestInfoText[1].text = data["name"].ToString();
		this.ArrestInfoText[2].text = GameFlow.GetStringTex("motive");
		this.ArrestInfoText[3].text = data["criminal_desc"].ToString().Replace("_", ",").Replace("\\n", "\n");
		this.ArrestInfoText[4].text = GameFlow.GetStringTex("process");
		this.ArrestInfoText[5].text = data["process_desc"].ToString().Replace("_", ",").Replace("\\n", "\n");
		this.ArrestInfoText[6].text = GameFlow.GetStringTex("decisiveEvidence");
		this.ArrestInfoText[7].text = data["decisive_desc"].ToString().Replace("_", ",").Replace("\\n", "\n");
		int epId = int.Parse(data["ep_id"].ToString());
		for (int i = 0; i < this.NoteText.Length; i++)
		{
			this.NoteText[i].text = GameFlow.GetEpisodeArrestStringTex(epId, 1, 0, i + 1);
		}
		this.ArrestBtnText.text = GameFlow.GetStringTex("btnBack");
	}
}
