/*
 * Shows the evidence board. All sixteen slots are hidden first. Then as many slot frames as
 * GameFlow's evidence count are shown, plus one image for each episode evidence row from
 * CsvLoading. Each shown image gets its sprite and is tagged with its row index for later
 * selection.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Canvas_Evidence : MonoBehaviour {
	public GameObject[] EvidenceObj = new GameObject[16];
	public Image[] Evidence = new Image[16];

	public Canvas_Evidence()
	{
	}

	public void SetEvidence()
	{
		for (int i = 0; i < 16; i++)
		{
			this.EvidenceObj [i].SetActive (false);
			this.Evidence [i].gameObject.SetActive (false);
		}
		for (int i = 0; i < GameFlow.Flow.num_evidence; i++)
		{
			this.EvidenceObj [i].SetActive (true);
		}
		// Each row names an atlas folder and a sprite name. When no sprite in that folder matches,
		// the image keeps whatever sprite it had before.
		for (int i = 0; i < CsvLoading.Csv.GetEpisodeEvidenceData.Count; i++)
		{
			this.Evidence [i].gameObject.SetActive (true);
			Sprite[] sprList = Resources.LoadAll<Sprite>("Canvas/Episode/" + CsvLoading.Csv.GetEpisodeEvidenceData[i]["ev_atlas"].ToString() + "/Evidence");

			for (int j = 0; j < sprList.Length; j++)
			{
				if (sprList[j].name == CsvLoading.Csv.GetEpisodeEvidenceData[i]["ev_img"].ToString())
				{
					this.Evidence[i].sprite = sprList[j];
					break;
				}
			}
			this.Evidence [i].gameObject.GetComponent<Canvas_EvidenceInfo> ().SetInfo (i);
			this.Evidence [i].gameObject.GetComponent<BoxCollider> ().enabled = true;
		}
	}
}
