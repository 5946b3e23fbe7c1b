using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// The game's data tables, read from the CSV text files in Resources/Data. Each row is a
/// Dictionary from column name to the cell text. Cells hold no commas: "_" stands for a comma and
/// a literal backslash-n for a line break (GameFlow.GetStringTex turns them back).
/// </summary>
public class CsvLoading : MonoBehaviour {


	static CsvLoading csv;

	public List<Dictionary<string, object>>	EpisodeData				= new List<Dictionary<string, object>>();
	public List<Dictionary<string, object>>	EvidenceData			= new List<Dictionary<string, object>>();
	public List<Dictionary<string, object>>	PersonData				= new List<Dictionary<string, object>>();
	public List<Dictionary<string, object>>	StringData				= new List<Dictionary<string, object>>();
	public List<Dictionary<string, object>>	UserAgreementsData		= new List<Dictionary<string, object>>();
	public List<Dictionary<string, object>>	EpisodeNoteData			= new List<Dictionary<string, object>>();
	public List<Dictionary<string, object>>	TutorialData			= new List<Dictionary<string, object>>();
	public List<Dictionary<string, object>>	PrologueData			= new List<Dictionary<string, object>>();
	public List<Dictionary<string, object>>	CourtData				= new List<Dictionary<string, object>>();

	// Working lists of the episode being played: the game fills and clears them.
	public List<Dictionary<string, object>>	EpisodeEvidenceData		= new List<Dictionary<string, object>>();		// this episode's evidence
	public List<Dictionary<string, object>>	GetEpisodeEvidenceData	= new List<Dictionary<string, object>>();		// evidence collected
	public List<Dictionary<string, object>>	EpisodePersonData		= new List<Dictionary<string, object>>();		// this episode's people
	public List<Dictionary<string, object>>	EpisodeSuspectData		= new List<Dictionary<string, object>>();


	/// <summary>
	/// Lazily creates a persistent object the first time it is accessed and keeps it across scene
	/// loads.
	/// </summary>
	public static CsvLoading Csv
	{
		get {
			if(csv == null) {
				GameObject tempObj = new GameObject("CsvLoading");
				csv = tempObj.AddComponent<CsvLoading>();
				DontDestroyOnLoad(tempObj);
			}
			return csv;
		}
	}

	/// <summary>
	/// Reads every table. Each table is replaced, not appended to, so a second call (IntroScene
	/// and StartScene both call it) leaves the same rows.
	/// </summary>
	public void InitCSV()
	{
		EpisodeData				= Read("EpisodeData");
		EvidenceData			= Read("EvidenceData");
		PersonData				= Read("PersonData");
		StringData				= Read("StringData");
		UserAgreementsData		= Read("UserAgreementsData");
		EpisodeNoteData			= Read("EpisodeNoteData");
		TutorialData			= Read("TutorialData");
		PrologueData			= Read("PrologueData");
		CourtData				= Read("CourtData");
	}

	/// <summary>
	/// The first line holds the column names; every later non-empty line is one row.
	/// </summary>
	List<Dictionary<string, object>> Read(string table)
	{
		List<Dictionary<string, object>> list = new List<Dictionary<string, object>>();
		string[] lines = Resources.Load<TextAsset>("Data/" + table).text.Replace("\r", string.Empty).Split('\n');
		string[] header = lines[0].Split(',');

		for(int i = 1; i < lines.Length; i++)
		{
			if(lines[i] == string.Empty)
				continue;

			string[] values = lines[i].Split(',');
			Dictionary<string, object> row = new Dictionary<string, object>();
			for(int j = 0; j < header.Length; j++)
			{
				row[header[j]] = values[j];
			}
			list.Add(row);
		}
		return list;
	}
}
