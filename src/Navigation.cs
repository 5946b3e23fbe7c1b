/*
 * Drives the on-screen text captions: a title with up to two info lines, a timed tutorial caption,
 * and a timed evidence notice, each over its own background in TextBG. SetTutorialInfo and
 * SetEvidenceThink write text and stamp a start time. Update then polls TimeCheck or
 * ThinkTimeCheck for as long as the matching text is non-empty, and each check clears its text to
 * stop the polling. When a tutorial ends, TimeCheck records it in GameFlow.Flow.Tutorial and runs
 * that type's follow-up, which may chain into another tutorial. ThinkTimeCheck queues tutorials 5
 * and 6 through the TutorialCheck coroutine and updates menu highlights and, for the episode whose
 * ep_id is "201", waypoint guidance.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Navigation : MonoBehaviour
{
    /// <summary>
    /// Caption set by SetInfo; the two Info lines below it are each hidden when their string is
    /// empty.
    /// </summary>
    public Text Title = null;
    public Text[] Info = new Text[2];
    public Text Tutorial = null;
    /// <summary>
    /// Type of the tutorial on screen; TimeCheck branches on it and uses it to index
    /// GameFlow.Flow.Tutorial, with values from 0 to 9 in this class.
    /// </summary>
    public int TutorialType = 0;
    public Text EvidenceThink = null;
    public bool EvidenceTutorialCheck = false;

    /// <summary>
    /// Wall-clock stamps taken with DateTime.Now, so caption durations do not follow
    /// Time.timeScale.
    /// </summary>
    public System.DateTime TutorialStartTime;
    public System.DateTime EvidenceThinkStartTime;

    /// <summary>
    /// Backgrounds: index 0 sits behind the title and first info line, 1 behind the evidence
    /// notice, 2 behind the tutorial caption.
    /// </summary>
    public GameObject[] TextBG = new GameObject[3];
    /// <summary>
    /// Active only while SetInfo's title matches the localized guide-pointout title.
    /// </summary>
    public GameObject GuidePointoutAni = null;

    public string stInfo = string.Empty;
    /// <summary>
    /// Set by SetTutorialInfo and ThinkTimeCheck when a tutorial is queued or shown; TimeCheck
    /// clears it when the caption ends.
    /// </summary>
    public bool bNarration = false;

    public int Count = 0;
    public int TempCount = 0;

    // Use this for initialization
    void Start()
    {
        // All three backgrounds get the same material from Resources path Canvas/mfont_back, so
        // TextBG needs three assigned entries.
        TextBG[0].GetComponent<Image>().material = Resources.Load<Material>("Canvas/mfont_back");
        TextBG[1].GetComponent<Image>().material = Resources.Load<Material>("Canvas/mfont_back");
        TextBG[2].GetComponent<Image>().material = Resources.Load<Material>("Canvas/mfont_back");

        // Both timed captions start hidden.
        Tutorial.gameObject.SetActive(false);
        EvidenceThink.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // A non-empty caption doubles as the running-timer flag: each check clears the text when
        // its time is up, which stops further polling.
        if (Tutorial.text != string.Empty)
        {
            TimeCheck();
        }

        if (EvidenceThink.text != string.Empty)
        {
            ThinkTimeCheck();
        }
    }
    /// <summary>
    /// Sets the title and up to two info lines; unlike the tutorial and evidence captions this text
    /// has no timer and stays until replaced.
    /// </summary>
    public void SetInfo(string title, string info1 = "", string info2 = "")
    {
        // Compares the raw title, before the substitutions below, with the localized
        // "guidePointoutTit" string.
        if (title == GameFlow.GetStringTex("guidePointoutTit"))
        {
            GuidePointoutAni.SetActive(true);
        }
        else
        {
            GuidePointoutAni.SetActive(false);
        }
        // Moves the navigation object held by gvrMain to sibling index 12 under its parent; in
        // Unity UI later siblings draw over earlier ones.
        GameFlow.Flow.gvrMain.Navigation.GetComponent<RectTransform>().SetSiblingIndex(12);
        // Incoming text uses "_" for commas and a backslash followed by n for line breaks; for
        // example A_B\nC written that way becomes "A,B", a line break, then "C".
        title = title.Replace("_", ",").Replace("\\n", "\n");
        info1 = info1.Replace("_", ",").Replace("\\n", "\n");
        info2 = info2.Replace("_", ",").Replace("\\n", "\n");
        Title.text = title;
        if (info1 != string.Empty)
        {
            Info[0].gameObject.SetActive(true);
            Info[0].text = info1;
        }
        else
        {
            Info[0].gameObject.SetActive(false);
        }
        if (info2 != string.Empty)
        {
            Info[1].gameObject.SetActive(true);
            Info[1].text = info2;
        }
        else
        {
            Info[1].gameObject.SetActive(false);
        }

        // The first background shows only when both the title and the first info line are
        // non-empty; a title alone gets none.
        if (title != string.Empty && info1 != string.Empty)
        {
            TextBG[0].SetActive(true);
        }
        else
        {
            TextBG[0].SetActive(false);
        }
    }

    /// <summary>
    /// Starts a timed tutorial caption of the given type; TimeCheck ends it and runs that type's
    /// completion steps.
    /// </summary>
    public void SetTutorialInfo(string info, int type)
    {
        // Hidden first and shown again at the end, so the caption is reactivated on every call
        // even when it was already visible.
        Tutorial.gameObject.SetActive(false);

        GameFlow.Flow.gvrMain.Navigation.GetComponent<RectTransform>().SetSiblingIndex(12);
        info = info.Replace("_", ",").Replace("\\n", "\n");

        Tutorial.text = info;

        stInfo = info;
        Count = 0;

        // Restarts the timer TimeCheck measures; a second call while a tutorial is showing
        // replaces its text, type and start time.
        TutorialStartTime = System.DateTime.Now;

        TutorialType = type;
        bNarration = true;
        // TextBG[2] is shown for non-empty text but not hidden for empty text; empty text also
        // keeps Update from calling TimeCheck, so no completion step runs for it.
        if (info != string.Empty)
        {
            TextBG[2].SetActive(true);
        }

        Tutorial.gameObject.SetActive(true);
    }

    /// <summary>
    /// Ends the tutorial caption once its time is up and runs that type's completion steps; the two
    /// branches perform the same steps and differ only in the timeout, so a change to one must be
    /// copied to the other.
    /// </summary>
    void TimeCheck()
    {
        // With a clip on sound 3 the caption lasts the clip's length: a 4.2 s clip ends it on the
        // first frame more than 4.2 s after SetTutorialInfo.
        if (SoundManager.Sound[3].clip != null)
        {
            System.TimeSpan time2 = System.DateTime.Now - TutorialStartTime;
            if (time2.TotalSeconds > SoundManager.Sound[3].clip.length)
            {
                // The text is cleared first, which stops Update from polling, so these steps run
                // once per tutorial.
                TextBG[2].SetActive(false);
                Tutorial.text = string.Empty;
                Tutorial.gameObject.SetActive(false);
                // Type 3 skips everything below and goes to WayPointTutorialEnd; every other type
                // is marked complete here.
                if (TutorialType != 3)
                {
                    if (TutorialType == 5)
                    {
                        // Type 5 undoes what type 4 turned on: the Tutorial4 flag and the evidence
                        // outline.
                        GameFlow.Flow.Tutorial4 = false;
                        GameObject.Find("CameraManager").GetComponent<ColliderActive>().EvidenceOutLine(false);
                        if (CsvLoading.Csv.EpisodeData[GameFlow.Flow.nSelect]["ep_id"].ToString() == "201")
                        {
                            GameObject.Find("CameraManager").GetComponent<ArrowGuide>().SetWayPoint(0, true);
                            GameObject.Find("CameraManager").GetComponent<ArrowGuide>().SetWayPoint(2, true);
                        }
                    }
                    // Only types 0 to 2 are reported, to the server or, with bLocalData set, to
                    // local storage.
                    if (TutorialType < 3)
                    {
                        if (!GameFlow.Flow.bLocalData)
                        {
                            TheLostServer.Instance.TutorialClick();
                        }
                        else
                        {
                            LocalData.Instance.Tutorial(TutorialType);
                        }
                    }
                    // GameFlow.Flow.Tutorial needs an entry for every type used; TutorialCheck
                    // waits on index 5 and skips any type already set here.
                    GameFlow.Flow.Tutorial[TutorialType] = true;

                    // The outline component is added on first use and reused afterwards.
                    if (GameFlow.Flow.outlineControl == null)
                    {
                        GameFlow.Flow.outlineControl = GameFlow.Flow.gameObject.AddComponent<OutlineController>();
                    }

                    // Type-specific follow-ups: 0 outlines ComputerCollider, 2 and types without a
                    // case do nothing more, 4 turns on the evidence outline, outlines
                    // raycast_sign200 and points the arrow at waypoint 1.
                    if (TutorialType == 0)
                    {
                        GameFlow.Flow.outlineControl.PressObject(GameObject.Find("ComputerCollider"));
                    }
                    else if (TutorialType == 2)
                    {
                    }
                    else if (TutorialType == 4) //head comparison machine(Analyzing)
                    {
                        GameFlow.Flow.Tutorial4 = true;

                        GameObject.Find("CameraManager").GetComponent<ColliderActive>().EvidenceOutLine(true);
                        GameFlow.Flow.outlineControl.PressObject(GameObject.Find("raycast_sign200"));
                        if (CsvLoading.Csv.EpisodeData[GameFlow.Flow.nSelect]["ep_id"].ToString() == "201")
                        {
                            GameObject.Find("CameraManager").GetComponent<ArrowGuide>().SetEvidence(2, true);
                        }

                        // The arrow is instantiated once, stripped of Unity's "(Clone)" name
                        // suffix, then reused: placed at waypoint 1 and turned 95 degrees about Y.
                        if (GameFlow.Flow.Arrow == null)
                        {
                            GameFlow.Flow.Arrow = Instantiate(Resources.Load("Prefabs/Arrow_s", typeof(GameObject))) as GameObject;
                            GameFlow.Flow.Arrow.name = GameFlow.Flow.Arrow.name.Replace("(Clone)", string.Empty);
                        }
                        GameFlow.Flow.Arrow.SetActive(true);
                        GameFlow.Flow.Arrow.transform.position = GameObject.Find("CameraManager").GetComponent<ColliderActive>().WayPointObj[1].transform.position;
                        GameFlow.Flow.Arrow.transform.localEulerAngles = new Vector3(0, 95, 0);

                    }
                    else if (TutorialType == 8) // 증거
                    {
                        // With EpisodeOpenTutorial set, tutorial 8 chains straight into tutorial
                        // 9; SetTutorialInfo restarts the timer with type 9, whose own end opens
                        // the popup below.
                        if (GameFlow.Flow.EpisodeOpenTutorial)
                        {
                            GameFlow.Flow.gvrMain.Navigation.GetComponent<Navigation>().SetTutorialInfo(CsvLoading.Csv.TutorialData[9]["dialogue"].ToString(), 9);
                            // PlayerPrefs.GetInt returns 0 for a missing key, so the voice line
                            // plays unless VoiceSound was stored as non-zero.
                            if (PlayerPrefs.GetInt("VoiceSound") == 0)
                            {
                                SoundManager.Audio.SoundOn(4);
                                SoundManager.Audio.SoundPlay(4, CsvLoading.Csv.TutorialData[9]["sfx"].ToString(), false);
                            }
                            GameFlow.Flow.gvrMain.Navigation.GetComponent<Navigation>().bNarration = true;
                        }
                    }
                    else if (TutorialType == 9) // 현장 입장시 튜토리얼
                    {
                        // Tutorial 9's end opens a popup with the localized msgGoShop and
                        // msgRemoveHMD texts and the btnOk label.
                        if (GameFlow.Flow.EpisodeOpenTutorial)
                        {
                            string popupStr01 = GameFlow.GetStringTex("msgGoShop");
                            string popupStr02 = GameFlow.GetStringTex("msgRemoveHMD");
                            string btnOkStr = GameFlow.GetStringTex("btnOk");

                            // The popup is taken from the Canvas object's CanvasBase once, scaled
                            // 3x in X and Y, renamed and cached in GameFlow.Flow.
                            if (GameFlow.Flow.canvas_Popup == null)
                            {
                                GameObject cPopup = GameObject.Find("Canvas").GetComponent<CanvasBase>().canvas_Popup.gameObject;
                                cPopup.transform.localScale = new Vector3(3, 3, 1);
                                cPopup.name = cPopup.name.Replace("(Clone)", string.Empty);
                                GameFlow.Flow.canvas_Popup = cPopup.GetComponent<Canvas_Popup>();
                            }
                            GameFlow.Flow.canvas_Popup.gameObject.SetActive(true);
                            GameFlow.Flow.canvas_Popup.SetPopup(0, 1, btnOkStr, popupStr01, string.Empty, popupStr02, string.Empty, Canvas_Popup.OpenPopupType.Court);

                            // Colliders on the episode info and selection canvases are switched
                            // off only when those canvases exist and are active.
                            if (GameFlow.Flow.canvas_EpisodeInfo != null && GameFlow.Flow.canvas_EpisodeInfo.gameObject.activeSelf == true)
                            {
                                GameFlow.Flow.canvas_EpisodeInfo.SetBoxCollider(false);
                            }

                            if (GameFlow.Flow.canvas_EpisodeSelect != null && GameFlow.Flow.canvas_EpisodeSelect.gameObject.activeSelf == true)
                            {
                                GameFlow.Flow.canvas_EpisodeSelect.SetBoxCollider(false);
                            }
                        }
                    }
                }
                else
                {
                    WayPointTutorialEnd();
                }
                bNarration = false;
            }
        }
        else if (SoundManager.Sound[3].clip == null)
        {
            // Without a clip the caption lasts a fixed time; Seconds is the whole-seconds part of
            // the span, so at 5.9 s it reads 5 and the caption ends once 6 s have passed.
            System.TimeSpan time2 = System.DateTime.Now - TutorialStartTime;
            if (time2.Seconds > 5)
            {
                TextBG[2].SetActive(false);
                Tutorial.text = string.Empty;
                Tutorial.gameObject.SetActive(false);
                // From here the completion steps match the clip branch above.
                if (TutorialType != 3)
                {
                    if (TutorialType == 5)
                    {
                        GameFlow.Flow.Tutorial4 = false;
                        GameObject.Find("CameraManager").GetComponent<ColliderActive>().EvidenceOutLine(false);
                        if (CsvLoading.Csv.EpisodeData[GameFlow.Flow.nSelect]["ep_id"].ToString() == "201")
                        {
                            GameObject.Find("CameraManager").GetComponent<ArrowGuide>().SetWayPoint(0, true);
                            GameObject.Find("CameraManager").GetComponent<ArrowGuide>().SetWayPoint(2, true);
                        }
                    }
                    if (TutorialType < 3)
                    {
                        if (!GameFlow.Flow.bLocalData)
                        {
                            TheLostServer.Instance.TutorialClick();
                        }
                        else
                        {
                            LocalData.Instance.Tutorial(TutorialType);
                        }
                    }
                    GameFlow.Flow.Tutorial[TutorialType] = true;

                    if (GameFlow.Flow.outlineControl == null)
                    {
                        GameFlow.Flow.outlineControl = GameFlow.Flow.gameObject.AddComponent<OutlineController>();
                    }

                    if (TutorialType == 0)
                    {
                        GameFlow.Flow.outlineControl.PressObject(GameObject.Find("ComputerCollider"));
                    }
                    else if (TutorialType == 2)
                    {
                    }
                    else if (TutorialType == 4) //head comparison machine(Analyzing)
                    {
                        GameFlow.Flow.Tutorial4 = true;

                        GameObject.Find("CameraManager").GetComponent<ColliderActive>().EvidenceOutLine(true);
                        GameFlow.Flow.outlineControl.PressObject(GameObject.Find("raycast_sign200"));
                        if (CsvLoading.Csv.EpisodeData[GameFlow.Flow.nSelect]["ep_id"].ToString() == "201")
                        {
                            GameObject.Find("CameraManager").GetComponent<ArrowGuide>().SetEvidence(2, true);
                        }

                        if (GameFlow.Flow.Arrow == null)
                        {
                            GameFlow.Flow.Arrow = Instantiate(Resources.Load("Prefabs/Arrow_s", typeof(GameObject))) as GameObject;
                            GameFlow.Flow.Arrow.name = GameFlow.Flow.Arrow.name.Replace("(Clone)", string.Empty);
                        }
                        GameFlow.Flow.Arrow.SetActive(true);
                        GameFlow.Flow.Arrow.transform.position = GameObject.Find("CameraManager").GetComponent<ColliderActive>().WayPointObj[1].transform.position;
                        GameFlow.Flow.Arrow.transform.localEulerAngles = new Vector3(0, 95, 0);

                    }
                    else if (TutorialType == 8) // 증거
                    {
                        if (GameFlow.Flow.EpisodeOpenTutorial)
                        {
                            GameFlow.Flow.gvrMain.Navigation.GetComponent<Navigation>().SetTutorialInfo(CsvLoading.Csv.TutorialData[9]["dialogue"].ToString(), 9);
                            if (PlayerPrefs.GetInt("VoiceSound") == 0)
                            {
                                SoundManager.Audio.SoundOn(4);
                                SoundManager.Audio.SoundPlay(4, CsvLoading.Csv.TutorialData[9]["sfx"].ToString(), false);
                            }
                            GameFlow.Flow.gvrMain.Navigation.GetComponent<Navigation>().bNarration = true;
                        }
                    }
                    else if (TutorialType == 9) // 현장 입장시 튜토리얼
                    {
                        if(GameFlow.Flow.EpisodeOpenTutorial)
                        {
                            string popupStr01 = GameFlow.GetStringTex("msgGoShop");
                            string popupStr02 = GameFlow.GetStringTex("msgRemoveHMD");
                            string btnOkStr = GameFlow.GetStringTex("btnOk");

                            if (GameFlow.Flow.canvas_Popup == null)
                            {
                                GameObject cPopup = GameObject.Find("Canvas").GetComponent<CanvasBase>().canvas_Popup.gameObject;
                                cPopup.transform.localScale = new Vector3(3, 3, 1);
                                cPopup.name = cPopup.name.Replace("(Clone)", string.Empty);
                                GameFlow.Flow.canvas_Popup = cPopup.GetComponent<Canvas_Popup>();
                            }
                            GameFlow.Flow.canvas_Popup.gameObject.SetActive(true);
                            GameFlow.Flow.canvas_Popup.SetPopup(0, 1, btnOkStr, popupStr01, string.Empty, popupStr02, string.Empty, Canvas_Popup.OpenPopupType.Court);

                            if (GameFlow.Flow.canvas_EpisodeInfo != null && GameFlow.Flow.canvas_EpisodeInfo.gameObject.activeSelf == true)
                            {
                                GameFlow.Flow.canvas_EpisodeInfo.SetBoxCollider(false);
                            }

                            if (GameFlow.Flow.canvas_EpisodeSelect != null && GameFlow.Flow.canvas_EpisodeSelect.gameObject.activeSelf == true)
                            {
                                GameFlow.Flow.canvas_EpisodeSelect.SetBoxCollider(false);
                            }
                        }
                    }
                }
                else
                {
                    WayPointTutorialEnd();
                }
                bNarration = false;
            }
        }
    }

    /// <summary>
    /// The end of the waypoint tutorial (type 3), with or without its voice clip: the first case's
    /// waypoints come back and the next one is outlined.
    /// </summary>
    void WayPointTutorialEnd()
    {
        // For episode 201, waypoint 1 guidance is switched on and the first three waypoint objects
        // are activated, so WayPointObj needs at least three entries.
        if (CsvLoading.Csv.EpisodeData[GameFlow.Flow.nSelect]["ep_id"].ToString() == "201")
        {
            GameObject.Find("CameraManager").GetComponent<ArrowGuide>().SetWayPoint(1, true);
            GameObject.Find("CameraManager").GetComponent<ColliderActive>().WayPointObj[0].SetActive(true);
            GameObject.Find("CameraManager").GetComponent<ColliderActive>().WayPointObj[1].SetActive(true);
            GameObject.Find("CameraManager").GetComponent<ColliderActive>().WayPointObj[2].SetActive(true);
        }

        // Same first-use creation of the outline component as in TimeCheck.
        if (GameFlow.Flow.outlineControl == null)
        {
            GameFlow.Flow.outlineControl = GameFlow.Flow.gameObject.AddComponent<OutlineController>();
        }
        GameFlow.Flow.outlineControl.PressObject(GameObject.Find("waypoint2"));
    }

    #region 증거 습득 알림 //
    /// <summary>
    /// Shows the evidence notice for ThinkTimeCheck to time; a new call replaces the text and
    /// restarts the timer.
    /// </summary>
    public void SetEvidenceThink(string info)
    {
        EvidenceThink.gameObject.SetActive(false);

        GameFlow.Flow.gvrMain.Navigation.GetComponent<RectTransform>().SetSiblingIndex(12);
        info = info.Replace("_", ",").Replace("\\n", "\n");

        EvidenceThink.text = info;
        EvidenceThinkStartTime = System.DateTime.Now;
        TextBG[1].SetActive(true);

        EvidenceThink.gameObject.SetActive(true);
    }

    /// <summary>
    /// Ends the evidence notice, then queues follow-up tutorials, refreshes the menu button
    /// highlight and, for episode 201, the waypoint guidance.
    /// </summary>
    void ThinkTimeCheck()
    {
        System.TimeSpan time = System.DateTime.Now - EvidenceThinkStartTime;
        // Seconds is the whole-seconds part, so the notice ends once 4 s have passed; at 3.9 s it
        // still reads 3.
        if (time.Seconds > 3)
        {
            EvidenceThink.text = string.Empty;
            EvidenceThink.gameObject.SetActive(false);
            // Resets GameFlow's bEvidenceThink flag and pressed-evidence name along with the text.
            GameFlow.Flow.bEvidenceThink = false;
            GameFlow.Flow.stEvidencePressName = string.Empty;
            // Both tutorial 5 and tutorial 6 may be queued in the same frame: each coroutine
            // takes its own type, and 6 waits until 5 has been told.
            if (!GameFlow.Flow.Tutorial[5])
            {
                bNarration=true;
                TutorialType = 5;
                StartCoroutine("TutorialCheck", 5);
            }

            // All evidence counts as found when the episode's evidence list size equals GameFlow's
            // num_evidence; with 4 entries and num_evidence 4, AllEvidenceGet is set, which
            // TutorialCheck reads.
            if (CsvLoading.Csv.GetEpisodeEvidenceData.Count == GameFlow.Flow.num_evidence)
            {
                GameFlow.Flow.AllEvidenceGet = true;
                if (!GameFlow.Flow.Tutorial[6])
                {
                    bNarration=true;
                    TutorialType = 6;
                    StartCoroutine("TutorialCheck", 6);
                }

                // For episode 201 the second menu button replaces the first, tinted red (255,0,0)
                // and playing "gamemenu_touch" with layer argument -1.
                if (CsvLoading.Csv.EpisodeData[GameFlow.Flow.nSelect]["ep_id"].ToString() == "201")
                {
                    GameFlow.Flow.canvas_InGameMenu.GetComponent<Canvas_InGameMenu>().BaseMenuObj.SetActive(false);
                    GameFlow.Flow.canvas_InGameMenu.GetComponent<Canvas_InGameMenu>().BaseMenuObj2.SetActive(true);
                    GameFlow.Flow.canvas_InGameMenu.GetComponent<Canvas_InGameMenu>().BaseMenuObj2.GetComponent<Image>().color = new Color32(255, 0, 0, 255);
                    GameFlow.Flow.canvas_InGameMenu.GetComponent<Canvas_InGameMenu>().BaseMenuObj2Img.GetComponent<Image>().color = new Color32(255, 0, 0, 255);
                    GameFlow.Flow.canvas_InGameMenu.GetComponent<Canvas_InGameMenu>().BaseMenuObj2.GetComponent<Animator>().Play("gamemenu_touch", -1);
                }

                // When EvidenceGetBase differs from EvidenceGetCount the same button swap runs,
                // red for episode 201 and cyan (0,255,251) otherwise; in episode 201 this repeats
                // the red tint and restarts the animation.
                if (GameFlow.Flow.EvidenceGetBase != GameFlow.Flow.EvidenceGetCount)
                {
                    GameFlow.Flow.canvas_InGameMenu.GetComponent<Canvas_InGameMenu>().BaseMenuObj.SetActive(false);
                    GameFlow.Flow.canvas_InGameMenu.GetComponent<Canvas_InGameMenu>().BaseMenuObj2.SetActive(true);
                    if (CsvLoading.Csv.EpisodeData[GameFlow.Flow.nSelect]["ep_id"].ToString() == "201")
                    {
                        GameFlow.Flow.canvas_InGameMenu.GetComponent<Canvas_InGameMenu>().BaseMenuObj2.GetComponent<Image>().color = new Color32(255, 0, 0, 255);
                        GameFlow.Flow.canvas_InGameMenu.GetComponent<Canvas_InGameMenu>().BaseMenuObj2Img.GetComponent<Image>().color = new Color32(255, 0, 0, 255);
                    }
                    else
                    {
                        GameFlow.Flow.canvas_InGameMenu.GetComponent<Canvas_InGameMenu>().BaseMenuObj2.GetComponent<Image>().color = new Color32(0, 255, 251, 255);
                        GameFlow.Flow.canvas_InGameMenu.GetComponent<Canvas_InGameMenu>().BaseMenuObj2Img.GetComponent<Image>().color = new Color32(0, 255, 251, 255);
                    }
                    GameFlow.Flow.canvas_InGameMenu.GetComponent<Canvas_InGameMenu>().BaseMenuObj2.GetComponent<Animator>().Play("gamemenu_touch", -1);
                }
            }
            else
            {
                // Before all evidence is found, only a count difference lights the button, and
                // then in cyan.
                if (GameFlow.Flow.EvidenceGetBase != GameFlow.Flow.EvidenceGetCount)
                {
                    GameFlow.Flow.canvas_InGameMenu.GetComponent<Canvas_InGameMenu>().BaseMenuObj.SetActive(false);
                    GameFlow.Flow.canvas_InGameMenu.GetComponent<Canvas_InGameMenu>().BaseMenuObj2.SetActive(true);
                    GameFlow.Flow.canvas_InGameMenu.GetComponent<Canvas_InGameMenu>().BaseMenuObj2.GetComponent<Image>().color = new Color32(0, 255, 251, 255);
                    GameFlow.Flow.canvas_InGameMenu.GetComponent<Canvas_InGameMenu>().BaseMenuObj2Img.GetComponent<Image>().color = new Color32(0, 255, 251, 255);
                    GameFlow.Flow.canvas_InGameMenu.GetComponent<Canvas_InGameMenu>().BaseMenuObj2.GetComponent<Animator>().Play("gamemenu_touch", -1);
                }
            }

            if (CsvLoading.Csv.EpisodeData[GameFlow.Flow.nSelect]["ep_id"].ToString() == "201")
            {
                // Episode 201 opens the next waypoint from the evidence found: at waypoint One,
                // evidence 0 and 1 open waypoint 2; at Three, evidence 3 opens waypoint 0; other
                // waypoints change nothing here.
                switch (GameFlow.Flow.CurrentWayPoint)
                {
                    case GameFlow.WayPoint.One:
                        if (GameObject.Find("CameraManager").GetComponent<ArrowGuide>().EpisodeEvidence[0] && GameObject.Find("CameraManager").GetComponent<ArrowGuide>().EpisodeEvidence[1])
                        {
                            if (!GameObject.Find("CameraManager").GetComponent<ArrowGuide>().EpisodeWayPoint[2])
                            {
                                GameObject.Find("CameraManager").GetComponent<ArrowGuide>().SetWayPoint(2, true);
                            }
                        }
                        break;
                    case GameFlow.WayPoint.Three:
                        if (GameObject.Find("CameraManager").GetComponent<ArrowGuide>().EpisodeEvidence[3])
                        {
                            if (!GameObject.Find("CameraManager").GetComponent<ArrowGuide>().EpisodeWayPoint[0])
                            {
                                GameObject.Find("CameraManager").GetComponent<ArrowGuide>().SetWayPoint(0, true);
                            }
                        }
                        break;
                }
            }

            // The notice background is hidden only after all follow-ups above have run.
            TextBG[1].SetActive(false);
        }
    }

    /// <summary>
    /// Waits one second, then shows the queued tutorial unless it was already completed in the
    /// meantime. Tutorial 6 first waits for tutorial 5 to be done.
    /// </summary>
    IEnumerator TutorialCheck(int type)
    {
        // The one-second delay comes before the completion check, so a tutorial finished during
        // the wait is not shown again.
        yield return new WaitForSeconds(1.0f);
        // Tutorial 6 waits frame by frame until TimeCheck marks tutorial 5 done, so it comes after
        // tutorial 5's caption has ended.
        while (type == 6 && !GameFlow.Flow.Tutorial[5])
        {
            yield return null;
        }
        if (!GameFlow.Flow.Tutorial[type])
        {
            // Dialogue and sound come from the CSV tutorial row whose index equals the type.
            GameFlow.Flow.gvrMain.Navigation.GetComponent<Navigation>().SetTutorialInfo(CsvLoading.Csv.TutorialData[type]["dialogue"].ToString(), type);
            if (PlayerPrefs.GetInt("VoiceSound") == 0)
            {
                SoundManager.Audio.SoundOn(4);
                SoundManager.Audio.SoundPlay(4, CsvLoading.Csv.TutorialData[type]["sfx"].ToString(), false);
            }
        }

        // Runs for both types whether or not the tutorial was shown: in episode 201 with all
        // evidence found, ArrowGuide's menu guidance is switched on unless EpisodeEvidenceAllGet
        // is already set.
        if (CsvLoading.Csv.EpisodeData[GameFlow.Flow.nSelect]["ep_id"].ToString() == "201" && GameFlow.Flow.AllEvidenceGet)
        {
            if (!GameObject.Find("CameraManager").GetComponent<ArrowGuide>().EpisodeEvidenceAllGet)
            {
                GameObject.Find("CameraManager").GetComponent<ArrowGuide>().SetMenu(true);
            }
        }
    }
    #endregion //
}
