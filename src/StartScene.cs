/*
 * Plays the opening sequence. Start loads the CSV tables, shows the logo object with its sound,
 * fills nine prologue text fields from PrologueData and starts the Office coroutine, which runs
 * the timeline up to the first scene. InitCSV has to run before the text setup because the labels
 * read rows 0 to 6.
 */
using System.Collections;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class StartScene : MonoBehaviour
{
    public GameObject SkipBtn;
    public Animator SkipBtnAnimator;
    public GameObject[] Obj = new GameObject[2];

    public Text[] PrologueText = new Text[9];

    public GameObject[] SoundObj = new GameObject[5];



	void Start ()
    {
        CsvLoading.Csv.InitCSV();
        Obj[0].SetActive(true);
        SoundManager.Audio.SoundAddPlay(3, "sfx_logo", false);

        // Same conversion as the popup text: underscores become commas and backslash-n becomes a
        // newline.
        PrologueText[0].text = CsvLoading.Csv.PrologueData[0]["desc"].ToString().Replace("_", ",").Replace("\\n", "\n"); //개행 추가

        PrologueText[1].text = "\n"
            + CsvLoading.Csv.PrologueData[1]["desc"].ToString().Replace("_", ",").Replace("\\n", "\n")
            + "\n"
            + CsvLoading.Csv.PrologueData[2]["desc"].ToString().Replace("_", ",").Replace("\\n", "\n"); //개행 추가
        PrologueText[2].text = CsvLoading.Csv.PrologueData[3]["desc"].ToString().Replace("_", ",").Replace("\\n", "\n")
            + "\n"
            + CsvLoading.Csv.PrologueData[4]["desc"].ToString().Replace("_", ",").Replace("\\n", "\n"); //개행 추가
        // Rows 5 and 6 each fill three fields, so slots 3 to 5 show one text and slots 6 to 8
        // another.
        PrologueText[3].text = CsvLoading.Csv.PrologueData[5]["desc"].ToString().Replace("_", ",").Replace("\\n", "\n"); //개행 추가
        PrologueText[4].text = CsvLoading.Csv.PrologueData[5]["desc"].ToString().Replace("_", ",").Replace("\\n", "\n"); //개행 추가
        PrologueText[5].text = CsvLoading.Csv.PrologueData[5]["desc"].ToString().Replace("_", ",").Replace("\\n", "\n"); //개행 추가
        PrologueText[6].text = CsvLoading.Csv.PrologueData[6]["desc"].ToString().Replace("_", ",").Replace("\\n", "\n"); //개행 추가
        PrologueText[7].text = CsvLoading.Csv.PrologueData[6]["desc"].ToString().Replace("_", ",").Replace("\\n", "\n"); //개행 추가
        PrologueText[8].text = CsvLoading.Csv.PrologueData[6]["desc"].ToString().Replace("_", ",").Replace("\\n", "\n"); //개행 추가

        StartCoroutine("Office");
    }

    /// <summary>
    /// Timeline from Start: logo for 3 seconds, then prologue music and the second object, the skip
    /// button at 7.5 seconds, and the Office1 scene load at 39.5 seconds.
    /// </summary>
    IEnumerator Office()
    {
        yield return new WaitForSeconds(3f);
        SoundManager.Audio.SoundAddPlay(1, "bgm_prologue", true);
        Obj[0].SetActive(false);
        Obj[1].SetActive(true);
        yield return new WaitForSeconds(4.5f);
        SkipBtn.SetActive(true);
        yield return new WaitForSeconds(32f);
        SceneManager.LoadSceneAsync("Office1");
    }

}
