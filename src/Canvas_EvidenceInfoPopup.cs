/*
 * Fills the evidence detail popup from row num of the collected evidence list: name, description,
 * up to four detail lines, and either a sprite or a 3D model. Text fields turn underscores into
 * commas and the two characters backslash-n into line breaks. An "ani_type" of "0" selects the
 * sprite view. Any other value selects the model view, whose mesh and materials are matched by
 * name against arrays on the CameraManager object's ColliderActive.
 */
using UnityEngine;
using UnityEngine.UI;

public class Canvas_EvidenceInfoPopup : MonoBehaviour
{
    public Image Evidence;
    public Animator animator;
    public Text[] Info = new Text[2];
    public Text[] text = new Text[4];
    public MeshFilter[] meshfilter = new MeshFilter[2];
    public MeshRenderer[] meshRenderer = new MeshRenderer[2];
    public GameObject[] EvidenceType = new GameObject[3];
    
    public void SetEvidenceInfo(int num)
    {
        string evname = (CsvLoading.Csv.GetEpisodeEvidenceData[num]["ev_name"].ToString()).Replace("_", ",").Replace("\\n", "\n");
        string evinfo = (CsvLoading.Csv.GetEpisodeEvidenceData[num]["ev_info"].ToString()).Replace("_", ",").Replace("\\n", "\n");
        // Loads every sprite under the Resources path Canvas/Episode/<ev_atlas>/Evidence and shows
        // the one named by "ev_img"; with no match, the previous sprite stays.
        Sprite[] sprites = Resources.LoadAll<Sprite>("Canvas/Episode/" + CsvLoading.Csv.GetEpisodeEvidenceData[num]["ev_atlas"].ToString() + "/Evidence");
        for (int i = 0; i < sprites.Length; i++)
        {
            if (sprites[i].name == CsvLoading.Csv.GetEpisodeEvidenceData[num]["ev_img"].ToString())
            {
                Evidence.sprite = sprites[i];
                break;
            }
        }
        Info[0].text = evname;
        Info[1].text = evinfo;
        
        // Clearing first keeps detail lines from a previously shown evidence off the popup when
        // this row has fewer details; a detail that is an empty string stays blank.
        text[0].text = string.Empty;
        text[1].text = string.Empty;
        text[2].text = string.Empty;
        text[3].text = string.Empty;

        if (CsvLoading.Csv.GetEpisodeEvidenceData[num]["detail1"].ToString() != string.Empty)
        {
            text[0].text =  CsvLoading.Csv.GetEpisodeEvidenceData[num]["detail1"].ToString().Replace("_", ",").Replace("\\n", "\n");
        }
        if (CsvLoading.Csv.GetEpisodeEvidenceData[num]["detail2"].ToString() != string.Empty)
        {
            text[1].text = CsvLoading.Csv.GetEpisodeEvidenceData[num]["detail2"].ToString().Replace("_", ",").Replace("\\n", "\n");
        }
        if (CsvLoading.Csv.GetEpisodeEvidenceData[num]["detail3"].ToString() != string.Empty)
        {
            text[2].text = CsvLoading.Csv.GetEpisodeEvidenceData[num]["detail3"].ToString().Replace("_", ",").Replace("\\n", "\n");
        }
        if (CsvLoading.Csv.GetEpisodeEvidenceData[num]["detail4"].ToString() != string.Empty)
        {
            text[3].text = CsvLoading.Csv.GetEpisodeEvidenceData[num]["detail4"].ToString().Replace("_", ",").Replace("\\n", "\n");
        }

        if (CsvLoading.Csv.GetEpisodeEvidenceData[num]["ani_type"].ToString() == "0")
        {
            EvidenceType[0].SetActive(true);
            EvidenceType[1].SetActive(false);
            EvidenceType[2].SetActive(false);
        }
        else
        {
            EvidenceType[0].SetActive(false);
            EvidenceType[1].SetActive(true);
            EvidenceType[2].SetActive(false);

            // Each lookup scans the first 16 entries of the ColliderActive array, skipping empty
            // ones, and takes the first whose name equals the row value. With no match, the
            // previously set mesh or material is left in place.
            for (int i = 0; i < 16; i++)
            {
                if (GameObject.Find("CameraManager").GetComponent<ColliderActive>().meshFilter[i] != null)
                {
                    if (CsvLoading.Csv.GetEpisodeEvidenceData[num]["mesh_filter"].ToString()
                            .Equals(GameObject.Find("CameraManager").GetComponent<ColliderActive>().meshFilter[i].name))
                    {
                        meshfilter[0].mesh =
                            GameObject.Find("CameraManager").GetComponent<ColliderActive>().meshFilter[i].mesh;
                        break;
                    }
                }
            }
            for (int i = 0; i < 16; i++)
            {
                if (GameObject.Find("CameraManager").GetComponent<ColliderActive>().material[i] != null)
                {
                    if (CsvLoading.Csv.GetEpisodeEvidenceData[num]["mat_name"].ToString()
                            .Equals(GameObject.Find("CameraManager").GetComponent<ColliderActive>().material[i].name))
                    {
                        meshRenderer[0].material =
                            GameObject.Find("CameraManager").GetComponent<ColliderActive>().material[i];
                        break;
                    }
                }
            }
            for (int i = 0; i < 16; i++)
            {
                if (GameObject.Find("CameraManager").GetComponent<ColliderActive>().material2[i] != null)
                {
                    // A match on "mat_name2" turns on the third view, which reuses the same mesh
                    // with the second material; without a match that view stays hidden.
                    if (CsvLoading.Csv.GetEpisodeEvidenceData[num]["mat_name2"].ToString()
                            .Equals(GameObject.Find("CameraManager").GetComponent<ColliderActive>().material2[i].name))
                    {
                        EvidenceType[2].SetActive(true);
                        meshfilter[1].mesh = meshfilter[0].mesh;
                        meshRenderer[1].material =
                            GameObject.Find("CameraManager").GetComponent<ColliderActive>().material2[i];
                        break;
                    }
                }
            }
            
        }
    }
}
