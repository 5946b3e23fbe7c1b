/*
 * Turns the player's gaze into button presses for the episode menus and the in-game investigation.
 * Each frame Update takes the gaze ray from GameFlow.Flow.scFwd and, by the global game state,
 * passes it to EpisodeSelectProc, InGameProc or PopupProc. Each of these raycasts, records the hit
 * object in GameFlow.Flow, decides from its name and the current state whether it may be pressed,
 * and starts a press on the first frame. Once scAim.getSelect() reports a finished selection, it
 * stores the name in stName and calls the matching onSelectClue handler, which opens canvases,
 * switches states, starts coroutines or loads scenes. Every handler ends by setting AimCheck and
 * startTime, so input pauses until TimeCheck clears it. The first gaze hit after a selection only
 * calls onSelectClueComplete and goes no further.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using UnityEngine.Advertisements;

using UnityEngine.SceneManagement;

using InGameState = GameFlow.InGameState;
using WayPoint = GameFlow.WayPoint;

/// <summary>
/// One component does all gaze handling for menus, rooms, evidence and popups, and keeps its own
/// selection indices in the fields below. Start passes it to DontDestroyOnLoad, so those fields
/// keep their values across the SceneManager loads this class starts, such as Office1, the episode
/// scenes and Intro. Almost all shared state lives in the GameFlow.Flow singleton rather than here:
/// press names, the selected flag, the input-pause clock, the tutorial flags and the cached
/// canvases.
/// </summary>
public class AimManager : MonoBehaviour
{
    /// <summary>
    /// This is the absolute index of the chosen episode, read from Canvas_Episode.SelectNum when an
    /// Episode card is selected. It indexes GameFlow.Flow.EpisodeType and
    /// CsvLoading.Csv.EpisodeData directly, while the card on screen is episode[EpisodeSelect % 3].
    /// For example, 4 reads EpisodeData[4] and card slot 1. EpisodeMove copies it into
    /// GameFlow.Flow.nSelect, and the Possible/Complete confirmation builds the scene name from it.
    /// </summary>
    public int EpisodeSelect;
    /// <summary>
    /// Holds the SelectNum of the last Profile that was selected. It is read from Canvas_PersonInfo
    /// only at selection time. Both the profile view and SelectPointOut in the point-out state take
    /// it as the person index.
    /// </summary>
    public int PersonSelect;
    /// <summary>
    /// It is set from Canvas_EvidenceInfo.SelectNum on every frame that an object whose name
    /// contains Evidence is hit in the Evidence state, even before the dwell finishes. Opening the
    /// in-game menu resets it to 0. SetEvidenceInfo receives it when an Evidence1 to Evidence16
    /// entry is selected.
    /// </summary>
    public int EvidenceSelect;

    /// <summary>
    /// These camera position codes go into currentPos when a room waypoint is selected: waypoint1
    /// stores 1 and so on up to waypoint6, which stores 6.
    /// </summary>
    public static int CAMERA_CLUE1 = 1;
    public static int CAMERA_CLUE2 = 2;
    public static int CAMERA_CLUE3 = 3;
    public static int CAMERA_CLUE4 = 4;
    public static int CAMERA_CLUE5 = 5;
    public static int CAMERA_CLUE6 = 6;
    
    public CameraBez_Manager scCameraBezManager;
    /// <summary>
    /// This is the value currentPos takes outside a room move. Update resets currentPos to it on
    /// every episode-select frame that passes the input gates.
    /// </summary>
    public static int CAMERA_DEFALT = 0;
    /// <summary>
    /// Holds the CAMERA_* code of the last room waypoint selected in the base state.
    /// </summary>
    public int currentPos = CAMERA_DEFALT;

    /// <summary>
    /// Inside this class the simple name Time resolves to this field, not to UnityEngine.Time. That
    /// is why StartEvent spells out UnityEngine.Time.deltaTime in full.
    /// </summary>
    private float Time;

    /// <summary>
    /// This is the scene object named CameraManager, looked up by name whenever it is null because
    /// each scene has its own. Its ColliderActive component turns waypoint and evidence colliders
    /// on and off and controls their outlines and effects. Its ArrowGuide component drives the
    /// episode 201 guide arrows, although those calls look it up again with GameObject.Find.
    /// </summary>
    public GameObject CameraManagerObj;

    public GameObject ParentObj;

    /// <summary>
    /// This tutorial slot is the one TutorialCheck shows and TutorialClear completes. It indexes
    /// both GameFlow.Flow.Tutorial and CsvLoading.Csv.TutorialData, so it must be a valid index
    /// into both.
    /// </summary>
    public int nTutorialType;

    public GameObject SelectObj;
    public GameObject PressObj;

    //------------------------- 에피소드 선택 -------------------------
    private void EpisodeSelectProc(Ray ray)
    {
        // While ReSetAim is set, the episode menus ignore gaze entirely: no press, no release, no
        // animation and no flag reset.
        if(GameFlow.Flow.ReSetAim)
            return;

        RaycastHit hit;
        // Only the first collider within 100 units along the gaze ray counts. A miss skips all
        // filtering and goes to the release branch at the end.
        if (Physics.Raycast(ray, out hit, 100.0f))
        {
            // A hit right after a selection only completes that selection through
            // onSelectClueComplete. The object under the gaze is not examined until a later frame,
            // so a selection cannot chain straight into another.
            if (GameFlow.Flow.isSelected)
            {
                GameFlow.Flow.onSelectClueComplete();
                return;
            }

            // The hit object becomes the press target before any filtering. The release switch
            // further down therefore works on this same name when the object turns out not to be
            // selectable.
            GameObject obj = hit.transform.gameObject;            
            GameFlow.Flow.stPressName = obj.name;
            GameFlow.Flow.PressTransform = obj.transform;
            GameFlow.Flow.PressObject = obj;

            // bSelect starts from a whitelist of menu object names and is then narrowed by the
            // checks that follow. After this point a check can only turn it off; the Episode and
            // Select checks also set one-shot flags as a side effect.
            bool bSelect = false;
            if (obj.name.Equals("BackBtn") ||
                obj.name.Equals("LobbyBtn") ||
                obj.name.Equals("LeftSprite") ||
                obj.name.Equals("RightSprite") ||
                obj.name.Equals("Episode") ||
                obj.name.Equals("UnLockImage") ||
                obj.name.Equals("EpisodeBackBtn") ||
                obj.name.Equals("Profile") ||
                obj.name.Equals("Select") ||
                obj.name.Equals("ComputerCollider") ||
                obj.name.Equals("StartButton") ||
                obj.name.Equals("Start") ||
                obj.name.Equals("Option") ||
                obj.name.Equals("EXIT") ||
                obj.name.Equals("BGSound") ||
                obj.name.Equals("EffectSound") ||
                obj.name.Equals("VoiceSound") ||
                obj.name.Equals("Close") ||
                obj.name.Equals("Skip"))
                bSelect = true;

            // The office computer opens the episode list only after an episode has ended, which is
            // when bGameEnd is set. Otherwise gazing at it counts as not selectable.
            if(!GameFlow.Flow.bGameEnd && obj.name.Equals("ComputerCollider"))
            {
                bSelect = false;
            }

            // During the episode-open tutorial, episode cards cannot be pressed at all. Outside
            // it, the first gaze at a card marks check slot SelectNum % 3 (SelectNum 5 marks slot
            // 2). The release paths clear all three slots 0.2 s later through
            // EpisodeSelectBtnCheck.
            if (obj.name.Equals("Episode"))
            {
                if (GameFlow.Flow.EpisodeOpenTutorial)
                {
                    bSelect = false;
                }

                else if(!GameFlow.Flow.canvas_EpisodeSelect.EpisodeSelectCheck[obj.transform.parent.GetComponent<Canvas_Episode>().SelectNum % 3])
                {
                    GameFlow.Flow.canvas_EpisodeSelect.EpisodeSelectCheck[obj.transform.parent.GetComponent<Canvas_Episode>().SelectNum % 3] = true;
                }

            }

            // The episode-info Select button gets the same one-shot marker, kept in slot 0 of
            // canvas_EpisodeInfo.EpisodeSelectCheck and cleared by EpisodeInfoSelectBtnCheck.
            if (obj.name.Equals("Select") && !GameFlow.Flow.canvas_EpisodeInfo.EpisodeSelectCheck[0])
            {
                GameFlow.Flow.canvas_EpisodeInfo.EpisodeSelectCheck[0] = true;
            }

            // Canvas_Start.SelectBtn runs on every frame the StartButton is hit, not only on
            // selection. The office itself starts only when the selection handler runs. The lookup
            // by name finds canvas_Start only while it is active.
            if (obj.name.Equals("StartButton"))
            {
                GameObject.Find("canvas_Start").GetComponent<Canvas_Start>().SelectBtn();
            }

            // While the second option canvas exists, only its three sound toggles and Close can be
            // pressed. Anything else the gaze reaches through it is masked out.
            if (GameObject.Find("canvas_Option_2") != null)
            {
                if (!obj.name.Equals("BGSound") &&
                    !obj.name.Equals("EffectSound") &&
                    !obj.name.Equals("VoiceSound") &&
                    !obj.name.Equals("Close"))
                    bSelect = false;
            }

            // On the logo screen, and only when no option canvas is open, just Start, Option and
            // EXIT can be pressed.
            if (GameObject.Find("canvas_logostart") != null)
            {
                if (GameObject.Find("canvas_Option_2") == null)
                {
                    if (!obj.name.Equals("Start") &&
                    !obj.name.Equals("Option") &&
                    !obj.name.Equals("EXIT"))
                        bSelect = false;
                }
            }

            // Press protocol: the first frame on a selectable target plays its press animation and
            // calls onPressBtn. Later frames, with isOnPress now set, wait until scAim.getSelect()
            // reports a finished selection and then dispatch once.
            if (bSelect)
            {
                if (!GameFlow.Flow.isOnPress)
                {                    
                    // Each button family uses a different animator. The info Select button uses
                    // canvas_EpisodeInfo.BtnObj. Back and lobby buttons and the logo buttons use
                    // their own Animator. Skip uses StartScene.SkipBtnAnimator, reached through
                    // the object named StartSceneGameObject.
                    if (obj.name.Equals("Select"))
                    {                        
                        GameFlow.Flow.canvas_EpisodeInfo.BtnObj.GetComponent<Animator>().Play("e_btn_ani", -1);
                    }

                    else if (obj.name.Equals("BackBtn") ||
                             obj.name.Equals("LobbyBtn") ||
                             obj.name.Equals("EpisodeBackBtn"))
                    {
                        obj.GetComponent<Animator>().Play("gamemenu_on_ani", -1);
                    }

                    else if (obj.name.Equals("Start") ||
                             obj.name.Equals("Option") ||
                             obj.name.Equals("EXIT"))
                    {
                        obj.GetComponent<Animator>().Play("startbtn_ani", -1);
                    }

                    else if (obj.name.Equals("Skip"))
                    {
                        GameObject.Find("StartSceneGameObject").GetComponent<StartScene>().SkipBtnAnimator.Play("e_btn_ani", -1);
                    }

                    GameFlow.Flow.onPressBtn();
                }
                else
                {
                    // Episode and Profile read their indices only at selection time, from the hit
                    // card's parent and from the hit profile respectively. nSelect is overwritten
                    // with EpisodeSelect on every selection here, even for unrelated buttons, so
                    // it always holds the last chosen episode.
                    if (GameFlow.Flow.scAim.getSelect())
                    {
                        if (obj.name.Equals("Episode"))
                        {
                            EpisodeSelect = obj.transform.parent.GetComponent<Canvas_Episode>().SelectNum;
                        }

                        if (obj.name.Equals("Profile"))
                        {
                            PersonSelect = obj.transform.GetComponent<Canvas_PersonInfo>().SelectNum;
                        }

                        GameFlow.Flow.nSelect = EpisodeSelect;
                        GameFlow.Flow.stName = obj.name;
                        EpisodeSelectonSelectClue();
                    }
                }
            }
            else
            {               
                // The target is not selectable. Pending card and info flags are scheduled for
                // clearing, the release animation is played for the name recorded on this hit, and
                // the press is released.
                if (GameFlow.Flow.canvas_EpisodeSelect != null)
                {
                    // The delayed reset starts only when at least one of the three card slots is
                    // set; flags {false, true, false} start one EpisodeSelectBtnCheck. Every
                    // release frame inside the 0.2 s window starts another copy, and each copy
                    // only writes false.
                    bool bCheck = false;

                    if (GameFlow.Flow.canvas_EpisodeSelect.gameObject.activeSelf)
                    {
                        for (int i = 0; i < 3; i++)
                        {
                            if (GameFlow.Flow.canvas_EpisodeSelect.EpisodeSelectCheck[i] == true)
                            {
                                bCheck = true;
                            }
                        }

                        if (bCheck == true)
                            StartCoroutine("EpisodeSelectBtnCheck");
                    }                   
                }

                // The episode-info canvas has two check slots, cleared by
                // EpisodeInfoSelectBtnCheck under the same rule.
                if (GameFlow.Flow.canvas_EpisodeInfo != null)
                {
                    bool bCheck = false;

                    if (GameFlow.Flow.canvas_EpisodeInfo.gameObject.activeSelf)
                    {

                        for (int i = 0; i < 2; i++)
                        {
                            if (GameFlow.Flow.canvas_EpisodeInfo.EpisodeSelectCheck[i] == true)
                            {
                                bCheck = true;
                            }
                        }

                        if (bCheck == true)
                            StartCoroutine("EpisodeInfoSelectBtnCheck");
                    }
                    
                }

                // Here stPressName is the current, non-selectable hit, so this plays the un-press
                // animation for a whitelisted button that is masked by an option or logo canvas in
                // front of it.
                switch (GameFlow.Flow.stPressName)
                {
                    case "Select":
                        GameFlow.Flow.canvas_EpisodeInfo.BtnObj.GetComponent<Animator>().Play("e_btn_ani2", -1);
                        break;

                    case "Skip":

                        // When the start scene object is gone, Skip is forgotten instead of
                        // animated. Later release passes then no longer try to animate it.
                        if (GameObject.Find("StartSceneGameObject") != null)
                        {
                            GameObject.Find("StartSceneGameObject").GetComponent<StartScene>().SkipBtnAnimator.Play("e_btn_ani2", -1);
                        }
                        else
                            GameFlow.Flow.stPressName = string.Empty;

                        break;

                    case "BackBtn":
                    case "LobbyBtn":
                    case "EpisodeBackBtn":
                        GameFlow.Flow.PressObject.GetComponent<Animator>().Play("gamemenu_off_ani", -1);
                        break;

                    case "Start":
                    case "Option":
                    case "EXIT":
                        GameFlow.Flow.PressObject.GetComponent<Animator>().Play("startbtn_off_ani", -1);
                        break;
                }

                // releaseclue 
                GameFlow.Flow.onReleaseBtn();
            }
        }
        else
        {
            // 포인팅 된 곳이 없으면 릴리즈 시킴
            if (GameFlow.Flow.canvas_EpisodeSelect != null)
            {
                bool bCheck = false;

                if (GameFlow.Flow.canvas_EpisodeSelect.gameObject.activeSelf)
                {
                    for (int i = 0; i < 3; i++)
                    {
                        if (GameFlow.Flow.canvas_EpisodeSelect.EpisodeSelectCheck[i] == true)
                        {
                            bCheck = true;
                        }
                    }

                    if (bCheck == true)
                        StartCoroutine("EpisodeSelectBtnCheck");
                }                
            }

            if (GameFlow.Flow.canvas_EpisodeInfo != null)
            {
                bool bCheck = false;

                if (GameFlow.Flow.canvas_EpisodeInfo.gameObject.activeSelf)
                {
                    for (int i = 0; i < 2; i++)
                    {
                        if (GameFlow.Flow.canvas_EpisodeInfo.EpisodeSelectCheck[i] == true)
                        {
                            bCheck = true;
                        }
                    }

                    if (bCheck == true)
                        StartCoroutine("EpisodeInfoSelectBtnCheck");
                }
                
            }

            // With nothing hit, stPressName still holds the name from the last frame that hit
            // something, so that button is animated back before the press is released.
            switch (GameFlow.Flow.stPressName)
            {
                case "Select":
                    GameFlow.Flow.canvas_EpisodeInfo.BtnObj.GetComponent<Animator>().Play("e_btn_ani2", -1);
                    break;

                case "Skip":

                        if (GameObject.Find("StartSceneGameObject") != null)
                        {
                            GameObject.Find("StartSceneGameObject").GetComponent<StartScene>().SkipBtnAnimator.Play("e_btn_ani2", -1);
                        }
                        else
                            GameFlow.Flow.stPressName = string.Empty;

                        break;

                case "BackBtn":
                case "LobbyBtn":
                case "EpisodeBackBtn":
                    GameFlow.Flow.PressObject.GetComponent<Animator>().Play("gamemenu_off_ani", -1);
                    break;

                case "Start":
                case "Option":
                case "EXIT":
                    GameFlow.Flow.PressObject.GetComponent<Animator>().Play("startbtn_off_ani", -1);
                    break;
            }

            // releaseclue 
            GameFlow.Flow.onReleaseBtn();
        }
    }

    //------------------------- 에피소드 선택 팝업 -------------------------
    private void EpisodeSelectonSelectClue()
    {
        // Runs once per completed selection in the episode menus. The effect sound plays on
        // channel 3. isSelected is raised so the next gaze hit goes to onSelectClueComplete, and
        // scAim.onRelease is called before any action runs.
        SoundManager.Audio.SoundPlay(3, "sfx_pop");
        GameFlow.Flow.isSelected = true;
        GameFlow.Flow.scAim.onRelease();

        string strPopupMsg = string.Empty;
        string strOKBtn = string.Empty;
        string strCancelBtn = string.Empty;

        // The handler dispatches on stName, the name captured at selection time, and not on
        // whatever is under the gaze now.
        switch (GameFlow.Flow.stName)
        {
            case "Select":
                // Select starts the chosen episode. Its button is animated back, pending info
                // flags are scheduled for clearing, and the info canvas's colliders are turned off
                // so it cannot be pressed again while ClickEpisodeStart runs.
                GameFlow.Flow.canvas_EpisodeInfo.BtnObj.GetComponent<Animator>().Play("e_btn_ani2", -1);

                if (GameFlow.Flow.canvas_EpisodeInfo != null)
                {
                    bool bCheck = false;

                    if (GameFlow.Flow.canvas_EpisodeInfo.gameObject.activeSelf)
                    {
                        for (int i = 0; i < 2; i++)
                        {
                            if (GameFlow.Flow.canvas_EpisodeInfo.EpisodeSelectCheck[i] == true)
                            {
                                bCheck = true;
                            }
                        }

                        if (bCheck == true)
                        {
                            StartCoroutine("EpisodeInfoSelectBtnCheck");
                        }
                    }
                    
                }

                GameFlow.Flow.canvas_EpisodeInfo.SetBoxCollider(false);
                GameFlow.Flow.canvas_EpisodeInfo.ClickEpisodeStart();                
                break;

            case "BackBtn":

                // BackBtn closes the episode menus and returns to the office view. All three card
                // selections on the Canvas_EpSelect singleton are cleared and their highlight
                // objects hidden, and both canvases are hidden. The computer collider comes back
                // on and the navigation text is emptied.
                for (int i = 0; i < 3; i++)
                {
                    Canvas_EpisodeSelect.Canvas_EpSelect.bSelect[i] = false;
                    Canvas_EpisodeSelect.Canvas_EpSelect.episode[i].SelectObj.SetActive(false);
                }

                if (GameFlow.Flow.canvas_EpisodeSelect != null)
                {
                    GameFlow.Flow.canvas_EpisodeSelect.gameObject.SetActive(false);
                }                  

                if (GameFlow.Flow.canvas_EpisodeInfo != null)
                {
                    GameFlow.Flow.canvas_EpisodeInfo.gameObject.SetActive(false);
                }

                GameObject.Find("ComputerCollider").GetComponent<BoxCollider>().enabled = true;                
                GameFlow.Flow.gvrMain.Navigation.GetComponent<Navigation>().SetInfo(string.Empty, string.Empty, string.Empty);
                GameFlow.Flow.PressObject.GetComponent<Animator>().Play("gamemenu_nomal_ani", -1);
                GameFlow.Flow.canvas_Button.gameObject.SetActive(false);

                // The home button canvas is fetched from CanvasBase and set up only the first
                // time: scale 3×3×3, clone suffix stripped, cached in GameFlow and drawn at
                // sibling index 1. After that it is shown at the position of the scene object
                // named HomeBtn with zero rotation.
                if (GameFlow.Flow.canvas_HomeBtn == null)
                {
                    GameObject HomeBtnObj = GameObject.Find("Canvas").GetComponent<CanvasBase>().canvas_HomeBtn.gameObject;                   
                    HomeBtnObj.transform.localScale = new Vector3(3, 3, 3);
                    HomeBtnObj.name = HomeBtnObj.name.Replace("(Clone)", "");
                    GameFlow.Flow.canvas_HomeBtn = HomeBtnObj.GetComponent<Canvas_HomeBtn>();
                    GameFlow.Flow.canvas_HomeBtn.GetComponent<RectTransform>().SetSiblingIndex(1);

                }
                GameFlow.Flow.canvas_HomeBtn.gameObject.SetActive(true);
                GameFlow.Flow.canvas_HomeBtn.transform.position = GameObject.Find("HomeBtn").transform.position;
                GameFlow.Flow.canvas_HomeBtn.transform.localEulerAngles = new Vector3(0, 0, 0);

                // While tutorial 0 is flagged, the computer is outlined again and the guide arrow
                // is shown, through GameFlow's AimManager reference. An OutlineController is added
                // to GameFlow's object if none exists yet.
                if (GameFlow.Flow.Tutorial[0] == true)
                {
                    if (GameFlow.Flow.outlineControl == null)
                    {
                        GameFlow.Flow.outlineControl = GameFlow.Flow.gameObject.AddComponent<OutlineController>();
                    }

                    GameFlow.Flow.outlineControl.PressObject(GameObject.Find("ComputerCollider"));
                    GameFlow.Flow.AimManager.ArrowActive(true);
                }
                break;

            // The page arrows move the three-card window of the episode list down (LeftSprite) or
            // up (RightSprite).
            case "LeftSprite":
                GameFlow.Flow.canvas_EpisodeSelect.ClickPageDown();
                break;

            case "RightSprite":
                GameFlow.Flow.canvas_EpisodeSelect.ClickPageUp();
                break;

            case "LobbyBtn":

                // LobbyBtn asks for confirmation with a MainLobby popup whose message and
                // OK/Cancel labels come from the string table. PopuponSelectClue later handles the
                // answer.
                GameFlow.Flow.PressObject.GetComponent<Animator>().Play("gamemenu_off_ani", -1);

                strPopupMsg = GameFlow.GetStringTex("msgToTitle");
                strOKBtn = GameFlow.GetStringTex("btnOk");
                strCancelBtn = GameFlow.GetStringTex("btnCancel");


                // Both branches end with the same activate-and-SetPopup call. The first branch
                // also fetches the popup canvas from CanvasBase, scales it 3×3×1, strips the clone
                // suffix and caches it.
                if (GameFlow.Flow.canvas_Popup == null)
                {
                    GameObject CPopUpObj = GameObject.Find("Canvas").GetComponent<CanvasBase>().canvas_Popup.gameObject;                    
                    CPopUpObj.transform.localScale = new Vector3(3, 3, 1);
                    CPopUpObj.name = CPopUpObj.name.Replace("(Clone)", "");
                    GameFlow.Flow.canvas_Popup = CPopUpObj.GetComponent<Canvas_Popup>();
                    
                    GameFlow.Flow.canvas_Popup.gameObject.SetActive(true);                    
                    GameFlow.Flow.canvas_Popup.SetPopup(1, 0, strOKBtn, strPopupMsg, strCancelBtn, string.Empty, string.Empty, Canvas_Popup.OpenPopupType.MainLobby);
                }
                else
                {
                    GameFlow.Flow.canvas_Popup.gameObject.SetActive(true);
                    GameFlow.Flow.canvas_Popup.SetPopup(1, 0, strOKBtn, strPopupMsg, strCancelBtn, string.Empty, string.Empty, Canvas_Popup.OpenPopupType.MainLobby);
                }

                // The colliders of whichever episode canvas is open are turned off so nothing
                // behind the popup can be pressed. Confirming or cancelling the MainLobby popup
                // restores or hides these canvases.
                if (GameFlow.Flow.canvas_EpisodeInfo != null)
                {
                    if (GameFlow.Flow.canvas_EpisodeInfo.gameObject.activeSelf)
                    {
                        GameFlow.Flow.canvas_EpisodeInfo.SetBoxCollider(false);           
                    }
                                        
                }


                if (GameFlow.Flow.canvas_EpisodeSelect != null)
                {
                    if (GameFlow.Flow.canvas_EpisodeSelect.gameObject.activeSelf)
                    {
                        GameFlow.Flow.canvas_EpisodeSelect.SetBoxCollider(false);
                    }
                                        
                }

                break;

            case "ComputerCollider":
                // ComputerCollider opens the episode list. AimSetting is raised, and the
                // computer's collider is turned off so the list cannot be reopened from underneath
                // itself.
                GameFlow.Flow.AimSetting = true;
                GameObject.Find("ComputerCollider").GetComponent<BoxCollider>().enabled = false;

                if (GameFlow.Flow != null)
                {
                    if (GameFlow.Flow.canvas_EpisodeSelect == null)
                    {
                        GameObject EpisodeSelectObj = GameObject.Find("Canvas").GetComponent<CanvasBase>().canvas_EpisodeSelect.gameObject;
                        // On the first fetch only, the list canvas is scaled 2×2×1, its clone
                        // suffix is stripped, and it is cached and drawn at sibling index 1.
                        EpisodeSelectObj.transform.localScale = new Vector3(2, 2, 1);
                        EpisodeSelectObj.name = EpisodeSelectObj.name.Replace("(Clone)", "");                        
                        GameFlow.Flow.canvas_EpisodeSelect = EpisodeSelectObj.GetComponent<Canvas_EpisodeSelect>();
                        GameFlow.Flow.canvas_EpisodeSelect.GetComponent<RectTransform>().SetSiblingIndex(1);
                    }
                    
                    // The list is placed at PrefabTransform, raised 0.5 units and turned to yaw
                    // AimAngleY. SetEpisode then fills it while it is active.
                    GameFlow.Flow.canvas_EpisodeSelect.transform.position = GameFlow.Flow.PrefabTransform.position;
                    GameFlow.Flow.canvas_EpisodeSelect.transform.position += new Vector3(0, 0.5f, 0);
                    GameFlow.Flow.canvas_EpisodeSelect.transform.localEulerAngles = new Vector3(0, GameFlow.Flow.AimAngleY, 0);
                    GameFlow.Flow.canvas_EpisodeSelect.gameObject.SetActive(true);
                    GameFlow.Flow.canvas_EpisodeSelect.SetEpisode();
                    GameFlow.Flow.gvrMain.Navigation.GetComponent<Navigation>().SetInfo(string.Empty, string.Empty, string.Empty);

                    // Any outline or guide arrow pointing at the computer is removed once the list
                    // is open.
                    if (GameFlow.Flow.outlineControl != null)
                    {
                        GameFlow.Flow.outlineControl.ReleaseObject();
                    }

                    if (GameFlow.Flow.Arrow != null)
                    {
                        ArrowActive(false);
                    }

                    // During the episode-open tutorial, tutorial row 8 is narrated and its
                    // dialogue goes to Navigation. Its voice clip plays on channel 4 only when the
                    // VoiceSound preference reads 0, which is also what PlayerPrefs.GetInt returns
                    // for a key that was never saved. Raising bNarration makes Update skip menu
                    // input.
                    if (GameFlow.Flow.EpisodeOpenTutorial == true)
                    {
                        GameFlow.Flow.gvrMain.Navigation.GetComponent<Navigation>().SetTutorialInfo(CsvLoading.Csv.TutorialData[8]["dialogue"].ToString(), 8);
                        if (PlayerPrefs.GetInt("VoiceSound") == 0)
                        {
                            SoundManager.Audio.SoundOn(4);
                            SoundManager.Audio.SoundPlay(4, CsvLoading.Csv.TutorialData[8]["sfx"].ToString());
                        }
                        GameFlow.Flow.gvrMain.Navigation.GetComponent<Navigation>().bNarration = true;
                    }
                }



                break;

            case "Episode":

                // Pending card flags are scheduled for clearing before the card acts.
                if (GameFlow.Flow.canvas_EpisodeSelect != null)
                {
                    bool bCheck = false;

                    if (GameFlow.Flow.canvas_EpisodeSelect.gameObject.activeSelf)
                    {
                        for (int i = 0; i < 3; i++)
                        {
                            if (GameFlow.Flow.canvas_EpisodeSelect.EpisodeSelectCheck[i] == true)
                            {
                                bCheck = true;
                            }
                        }

                        if (bCheck == true)
                            StartCoroutine("EpisodeSelectBtnCheck");
                    }
                }

                // EpisodeType at the absolute index picks the action: 0 calls ClickEpisodeNoClear
                // on the card, 1 to 4 call SetEpisodeInfo, and any other value does nothing. The
                // card is addressed modulo 3, so EpisodeSelect 7 uses episode[1].
                if (GameFlow.Flow.EpisodeType[this.EpisodeSelect] == 0)
                {
                    GameFlow.Flow.canvas_EpisodeSelect.episode[this.EpisodeSelect % 3].ClickEpisodeNoClear();
                }
                else if (GameFlow.Flow.EpisodeType[this.EpisodeSelect] == 1 ||
                         GameFlow.Flow.EpisodeType[this.EpisodeSelect] == 2 ||
                     GameFlow.Flow.EpisodeType[this.EpisodeSelect] == 3 ||
                     GameFlow.Flow.EpisodeType[this.EpisodeSelect] == 4)
                {
                    GameFlow.Flow.canvas_EpisodeSelect.episode[this.EpisodeSelect % 3].SetEpisodeInfo();
                }
                break;

            case "EpisodeBackBtn":
                
                // EpisodeBackBtn goes back from the info canvas to the list through
                // EpisodeSelectMove.
                StartCoroutine("EpisodeSelectMove");
                break;

            case "Profile":
                // The profile panel on the episode-info canvas shows the person picked by
                // PersonSelect.
                GameFlow.Flow.canvas_EpisodeInfo.SetPersonlInfo(PersonSelect);
                break;

            case "StartButton":
                // StartButton hides canvas_Start and starts the office through EpisodeSelectScene.
                // Both objects are found by name, so they must be active at this moment.
                GameObject.Find("canvas_Start").SetActive(false);
                GameObject.Find("EpisodeSelectSceneObj").GetComponent<EpisodeSelectScene>().StartOffice();
                break;

            case "Start":
                
                // Start plays out the logo screen through the LogoStart coroutine.
                StartCoroutine("LogoStart");
                
                break;

            case "Option":

                // Option fetches and caches the option canvas once, at scale 3×3×1. SetOption
                // refreshes it each time, it is placed at PrefabTransform facing AimAngleY, and
                // the logo's Option button (Ani[1]) is animated back.
                if (GameFlow.Flow.canvas_Option == null)
                {
                    GameObject COptionObj = GameObject.Find("Canvas").GetComponent<CanvasBase>().canvas_Option.gameObject;                    
                    COptionObj.transform.localScale = new Vector3(3, 3, 1);
                    COptionObj.name = COptionObj.name.Replace("(Clone)", "");
                    GameFlow.Flow.canvas_Option = COptionObj.GetComponent<Canvas_Option>();
                }
                GameFlow.Flow.canvas_Option.SetOption();
                GameFlow.Flow.canvas_Option.transform.position = GameFlow.Flow.PrefabTransform.position;
                GameFlow.Flow.canvas_Option.transform.localEulerAngles = new Vector3(0, GameFlow.Flow.AimAngleY, 0);
                GameFlow.Flow.canvas_Option.gameObject.SetActive(true);
                GameFlow.Flow.canvas_logostart.Ani[1].Play("startbtn_off_ani", -1);

                break;

            case "EXIT":

                // EXIT opens an Exit popup with localized message and labels. The logo's EXIT
                // button (Ani[2]) is animated back, and a confirmation in PopuponSelectClue quits
                // the application.
                strPopupMsg = GameFlow.GetStringTex("msgExit");
                             strOKBtn = GameFlow.GetStringTex("btnOk");
                             strCancelBtn = GameFlow.GetStringTex("btnCancel");

                if (GameFlow.Flow.canvas_Popup == null)
                {
                    GameObject CPopUpObj = GameObject.Find("Canvas").GetComponent<CanvasBase>().canvas_Popup.gameObject;                    
                    CPopUpObj.transform.localScale = new Vector3(3, 3, 1);
                    CPopUpObj.name = CPopUpObj.name.Replace("(Clone)", "");
                    GameFlow.Flow.canvas_Popup = CPopUpObj.GetComponent<Canvas_Popup>();
                }

                    GameFlow.Flow.canvas_Popup.gameObject.SetActive(true);
                    GameFlow.Flow.canvas_Popup.SetPopup(1, 0, strOKBtn, strPopupMsg, strCancelBtn, string.Empty, string.Empty, Canvas_Popup.OpenPopupType.Exit);

                GameFlow.Flow.canvas_logostart.Ani[2].Play("startbtn_off_ani", -1);


                break;

            case "BGSound":
                // Each sound toggle is forwarded to the option canvas.
                GameFlow.Flow.canvas_Option.ClickBGSound();
                break;

            case "EffectSound":
                GameFlow.Flow.canvas_Option.ClickEffectSound();
                break;

            case "VoiceSound":
                GameFlow.Flow.canvas_Option.ClickVoiceSound();
                break;

            case "Close":

                SoundManager.Audio.SoundPlay(3, "sfx_pop");

                // The option canvas's three colliders are switched back on before it is hidden, so
                // it is pressable the next time it opens.
                GameFlow.Flow.canvas_Option.collider[0].enabled = true;
                GameFlow.Flow.canvas_Option.collider[1].enabled = true;
                GameFlow.Flow.canvas_Option.collider[2].enabled = true;

                GameFlow.Flow.canvas_Option.gameObject.SetActive(false);

                break;

            case "Skip":
                // Skip loads Office1 asynchronously and forgets the pressed name.
                SceneManager.LoadSceneAsync("Office1");
                GameFlow.Flow.stPressName = string.Empty;


                break;
        }

        // releaseclue 
        GameFlow.Flow.onReleaseBtn();

        // 조작 딜레이
        GameFlow.Flow.AimCheck = true;
        // Setting AimCheck with a fresh startTime starts the input pause. Update does nothing
        // except call TimeCheck until the pause ends.
        GameFlow.Flow.startTime = System.DateTime.Now;
    }

    /// <summary>
    /// The info canvas's file animation is reset to its normal state and the coroutine waits 0.01
    /// s. The three card animators are then disabled before the list plays Epc_selani_01 on
    /// animator layer 1. Finally the info canvas is swapped for the list and ReSetEpisode runs.
    /// </summary>
    IEnumerator EpisodeSelectMove()
    {
        GameFlow.Flow.canvas_EpisodeInfo.EpisodeFileAni.Play("Epd_file_nomal", -1);
        yield return new WaitForSeconds(0.01f);
        GameFlow.Flow.canvas_EpisodeSelect.episode[0].ani.enabled = false;
        GameFlow.Flow.canvas_EpisodeSelect.episode[1].ani.enabled = false;
        GameFlow.Flow.canvas_EpisodeSelect.episode[2].ani.enabled = false;
        GameFlow.Flow.canvas_EpisodeSelect.ani.Play("Epc_selani_01", 1);
        GameFlow.Flow.canvas_EpisodeInfo.gameObject.SetActive(false);
        GameFlow.Flow.canvas_EpisodeSelect.gameObject.SetActive(true);
        GameFlow.Flow.canvas_EpisodeSelect.ReSetEpisode();
    }

    IEnumerator LogoStart()
    {
        // The Start button is animated back, then there is a 0.233 s wait before the logo canvas
        // is hidden. The canvas is found by name, so it is hidden after the lookup.
        GameFlow.Flow.canvas_logostart.Ani[0].Play("startbtn_off_ani", -1);

        yield return new WaitForSeconds(0.233f);
        GameObject.Find("canvas_logostart").SetActive(false);

        GameFlow.Flow.gvrMain.logostartplane.SetActive(false);

        // The home button is fetched and cached once at 3×3×3 and placed at the HomeBtn object.
        // After that the office starts and navigation is switched on if gvrMain exists.
        if (GameFlow.Flow.canvas_HomeBtn == null)
        {
            GameObject HomeBtnObj = GameObject.Find("Canvas").GetComponent<CanvasBase>().canvas_HomeBtn.gameObject;
            HomeBtnObj.transform.localScale = new Vector3(3, 3, 3);
            HomeBtnObj.name = HomeBtnObj.name.Replace("(Clone)", "");
            GameFlow.Flow.canvas_HomeBtn = HomeBtnObj.GetComponent<Canvas_HomeBtn>();
            

        }
        GameFlow.Flow.canvas_HomeBtn.gameObject.SetActive(true);
        GameFlow.Flow.canvas_HomeBtn.transform.position = GameObject.Find("HomeBtn").transform.position;
        GameFlow.Flow.canvas_HomeBtn.transform.localEulerAngles = new Vector3(0, 0, 0);

        GameObject.Find("EpisodeSelectSceneObj").GetComponent<EpisodeSelectScene>().StartOffice();

        if (GameFlow.Flow.gvrMain != null)
        {            
            GameFlow.Flow.gvrMain.Navigation.SetActive(true);
        }
    }

    /// <summary>
    /// Clears the three list check flags after 0.2 s. Several copies may be running at once, and
    /// each one only writes false.
    /// </summary>
    IEnumerator EpisodeSelectBtnCheck()
    {
        yield return new WaitForSeconds(0.2f);
        for (int i = 0; i < 3; i++)
            GameFlow.Flow.canvas_EpisodeSelect.EpisodeSelectCheck[i] = false;
    }

    /// <summary>
    /// Clears the two episode-info check flags after 0.2 s.
    /// </summary>
    IEnumerator EpisodeInfoSelectBtnCheck()
    {
        yield return new WaitForSeconds(0.2f);
        for (int i = 0; i < 2; i++)
            GameFlow.Flow.canvas_EpisodeInfo.EpisodeSelectCheck[i] = false;
    }

    //------------------------- 인게임 -------------------------
    private void InGameProc(Ray ray)
    {
        // This is the in-game counterpart of EpisodeSelectProc. Here the previous press name is
        // kept in stPrevPressName before it is overwritten, so a change of target can be detected
        // further down.
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, 100.0f))
        {
            // A hit right after a selection only completes that selection.
            if (GameFlow.Flow.isSelected)
            {
                GameFlow.Flow.onSelectClueComplete();
                return;
            }

            GameObject obj = hit.transform.gameObject;            
            string stPrevPressName = GameFlow.Flow.stPressName;
            GameFlow.Flow.stPressName = obj.name;
            GameFlow.Flow.PressTransform = obj.transform;
            GameFlow.Flow.PressObject = obj;

            bool bSelect = false;
            // Selectability depends on CurrentInGameState. A state with no case here leaves every
            // target not selectable.
            switch (GameFlow.Flow.CurrentInGameState)
            {
                case InGameState.Base:
                    // In the base state the only candidates are waypoints, evidence signs (names
                    // containing raycast_sign), the search object and the two game-menu objects.
                    // Each kind then applies its own rules.
                    if (obj.name.Contains("waypoint") || obj.name.Contains("raycast_sign")  || obj.name.Equals("EvidenceSearchObj") || obj.name.Equals("GameMenu") || obj.name.Equals("GameMenu2"))
                    {

                        if (obj.name.Contains("raycast_sign"))
                        {
                            // The evidence number is the name with the prefix removed, so
                            // raycast_sign205 gives 205. If the remainder is not a plain integer,
                            // int.Parse throws.
                            string strName = obj.name.Replace("raycast_sign", "");
                            int ev_no = int.Parse(strName);

                            // Evidence numbers are grouped by hundreds per room. Numbers below 100
                            // count at every waypoint. 100 to 199 count only at WayPoint.One, 200
                            // to 299 at Two, and so on up to 600 to 699 at Six; Base allows only
                            // numbers below 100. So 250 is selectable at Two but not at One, and
                            // 700 or more never is.
                            switch (GameFlow.Flow.CurrentWayPoint)
                            {
                                case WayPoint.Base:
                                    if (ev_no < 100)
                                        bSelect = true;
                                    break;
                                case WayPoint.One:
                                    if (ev_no >= 100 && ev_no < 200 || ev_no < 100)
                                        bSelect = true;
                                    break;
                                case WayPoint.Two:
                                    if (ev_no >= 200 && ev_no < 300 || ev_no < 100)
                                        bSelect = true;
                                    break;
                                case WayPoint.Three:
                                    if (ev_no >= 300 && ev_no < 400 || ev_no < 100)
                                        bSelect = true;
                                    break;
                                case WayPoint.Four:
                                    if (ev_no >= 400 && ev_no < 500 || ev_no < 100)
                                        bSelect = true;
                                    break;
                                case WayPoint.Five:
                                    if (ev_no >= 500 && ev_no < 600 || ev_no < 100)
                                        bSelect = true;
                                    break;
                                case WayPoint.Six:
                                    if (ev_no >= 600 && ev_no < 700 || ev_no < 100)
                                        bSelect = true;
                                    break;

                            }
                            // Evidence that is already being handled (stEvidencePressName) or was
                            // the last selection (stName) cannot be pressed again.
                            if (GameFlow.Flow.stEvidencePressName == obj.name)
                                bSelect = false;

                            if (GameFlow.Flow.stName == obj.name)
                                bSelect = false;

                            // Until tutorial 4 is done, evidence 200 is the only sign that can be
                            // pressed.
                            if (GameFlow.Flow.Tutorial[4] == false)
                            {
                                if(ev_no != 200)
                                {
                                    bSelect = false;
                                }
                            }
                        }
                        else if (obj.name.Contains("waypoint"))
                        {
                            // The waypoint number comes from the name, so waypoint3 gives 3. The
                            // waypoint of the current room cannot be chosen, so at WayPoint.Three
                            // waypoint3 is rejected, while at Base every waypoint is allowed.
                            string strName = obj.name.Replace("waypoint", "");
                            int nWaypoint = int.Parse(strName);

                            if (CameraManagerObj == null)
                                CameraManagerObj = GameObject.Find("CameraManager");

                            switch (GameFlow.Flow.CurrentWayPoint)
                            {
                                case WayPoint.Base:
                                    bSelect = true;
                                    break;
                                case WayPoint.One:
                                    if (!obj.name.Equals("waypoint1"))
                                        bSelect = true;
                                    break;
                                case WayPoint.Two:
                                    if (!obj.name.Equals("waypoint2"))
                                        bSelect = true;
                                    break;
                                case WayPoint.Three:
                                    if (!obj.name.Equals("waypoint3"))
                                        bSelect = true;
                                    break;
                                case WayPoint.Four:
                                    if (!obj.name.Equals("waypoint4"))
                                        bSelect = true;
                                    break;
                                case WayPoint.Five:
                                    if (!obj.name.Equals("waypoint5"))
                                        bSelect = true;
                                    break;
                                case WayPoint.Six:
                                    if (!obj.name.Equals("waypoint6"))
                                        bSelect = true;
                                    break;

                            }

                            // Until tutorials 3 and 4 are both done, only waypoint2 is allowed.
                            if (GameFlow.Flow.Tutorial[3] == false)
                            {
                                if (!obj.name.Equals("waypoint2"))
                                {
                                    bSelect = false;
                                }
                            }
                            if (GameFlow.Flow.Tutorial[4] == false)
                            {
                                if (!obj.name.Equals("waypoint2"))
                                {
                                    bSelect = false;
                                }
                            }

                            // After tutorial 4 but before tutorial 5, the same restriction applies
                            // while the collected list is still empty.
                            if (GameFlow.Flow.Tutorial[4] == true && //증거를 1개이상 들어다봤는데
                                GameFlow.Flow.Tutorial[5] == false && //방이동 튜토리얼을 보지 않았으며
                                CsvLoading.Csv.GetEpisodeEvidenceData.Count == 0 && //아직 증거가 아무것도 없다면
                                !obj.name.Equals("waypoint2"))                      //이동 가능한 경우는 바로 다음 방인 경우만
                            {
                                bSelect = false;
                            }


                            // For an allowed waypoint, a ColliderActive waypoint child is
                            // prepared. While tutorial 3 is pending this is always child 1, since
                            // waypoint2 is the only allowed target. Once tutorial 5 is done it is
                            // child nWaypoint - 1, so 2 for waypoint3. In between, nothing is
                            // prepared.
                            if (bSelect == true)
                            {
                                if(GameFlow.Flow.Tutorial[3] == false)
                                {
                                    if (obj.name.Equals("waypoint2"))
                                    {
                                        CameraManagerObj.GetComponent<ColliderActive>().WaypointChild(1);
                                    }
                                }
                                else if(GameFlow.Flow.Tutorial[5] == true)
                                {
                                    //nWaypoint가 이동할 곳인데 -1을 해줌으로써 이전 방을 활성화 시킨다
                                    CameraManagerObj.GetComponent<ColliderActive>().WaypointChild(nWaypoint-1);
                                }

                                // Gazing at an allowed waypoint while a hand model exists puts the
                                // held evidence back, and this happens before the dwell finishes.
                                // The popup re-checks the camera, the original object is shown
                                // again and the hand is destroyed.
                                if (GameFlow.Flow.handObj != null)
                                {
                                    if (GameFlow.Flow.canvas_EvidencePopup != null)
                                    {
                                        GameFlow.Flow.canvas_EvidencePopup.GetComponent<Canvas_EvidencePopup>().CheckingCamera();
                                    }

                                    GameFlow.Flow.handObj.GetComponent<HandMotion>().original.SetActive(true);
                                    GameObject.DestroyObject(GameFlow.Flow.handObj);
                                }

                            }
                        }
                        else
                            bSelect = true;
                    }
                    break;
                case InGameState.EvidenceSearch:
                    // In the in-game menu, four buttons can be pressed.
                    if (obj.name.Equals("Menu") ||
                        obj.name.Equals("Evidence") ||
                        obj.name.Equals("PointOut") ||
                        obj.name.Equals("EpisodeScene"))
                        bSelect = true;
                    break;
                case InGameState.PointOut:
                    // While pointing out a suspect, only the profiles, the Select button and
                    // BackBtn respond.
                    if (obj.name.Equals("Profile") || obj.name.Equals("Select") || obj.name.Equals("BackBtn"))
                        bSelect = true;
                    break;
                case InGameState.Arrest:
                    // The arrest screen offers ending, giving up, pointing out again and closing.
                    if (obj.name.Equals("EpisodeEnd") || obj.name.Equals("EpisodeGiveUp") || obj.name.Equals("RePointOut") || obj.name.Equals("Close"))
                        bSelect = true;
                    break;
                case InGameState.Evidence:
                    // Any name containing Evidence is a candidate, and its SelectNum is stored
                    // immediately. It stays pressable unless it is the entry selected last.
                    if (obj.name.Equals("Menu") || obj.name.Contains("Evidence"))
                    {
                        if (obj.name.Contains("Evidence"))
                        {
                            EvidenceSelect = obj.GetComponent<Canvas_EvidenceInfo>().SelectNum;
                        }

                        if (GameFlow.Flow.stName == obj.name)
                            bSelect = false;
                        else
                            bSelect = true;

                    }
                    break;
            }


            // Before a press, an OutlineController is added to GameFlow's object the first time
            // one is needed. When the gaze moves from one named target straight to another, the
            // old press is released and its outline removed before the new one starts.
            if (bSelect)
            {
                // 머트리얼 변경을 위해
                if (GameFlow.Flow.outlineControl == null)
                {
                    GameFlow.Flow.outlineControl = GameFlow.Flow.gameObject.AddComponent<OutlineController>();
                }

                if (!string.Equals(stPrevPressName, string.Empty) && !string.Equals(stPrevPressName, obj.name))
                {
                    GameFlow.Flow.onReleaseBtn();
                    GameFlow.Flow.outlineControl.ReleaseObject();
                }

                if (!string.Equals(stPrevPressName, string.Empty) && !string.Equals(stPrevPressName, obj.name))
                {
                    GameFlow.Flow.onReleaseBtn();
                }

                // On the first frame on a target, the press animation is played by name. Arrest
                // buttons use animators 0 to 2 and menu buttons use Ani 2 to 5. Then onPressBtn is
                // called and the object is outlined; waypoint2 is the only name that gets no
                // outline.
                if (!GameFlow.Flow.isOnPress)
                {
                    switch (obj.name)
                    {
                        case "EpisodeEnd":
                            GameFlow.Flow.canvas_Arrest.animator[0].Play("e_btn_ani", -1);
                            break;
                        case "EpisodeGiveUp":
                            GameFlow.Flow.canvas_Arrest.animator[1].Play("e_btn_ani", -1);
                            break;
                        case "RePointOut":
                            GameFlow.Flow.canvas_Arrest.animator[2].Play("e_btn_ani", -1);
                            break;

                        case "Select":
                            GameFlow.Flow.canvas_EpisodeInfo.BtnObj.GetComponent<Animator>().Play("e_btn_ani", -1);
                            break;

                        case "BackBtn":
                        case "LobbyBtn":
                        case "EpisodeBackBtn":
                            obj.GetComponent<Animator>().Play("gamemenu_on_ani", -1);
                            break;

                        case "Menu":
                            GameFlow.Flow.canvas_InGameMenu.Ani[2].Play("menu_xon_ani", -1);
                            break;
                        case "Evidence":
                            GameFlow.Flow.canvas_InGameMenu.Ani[3].Play("menu_xon_ani", -1);
                            break;
                        case "PointOut":
                            GameFlow.Flow.canvas_InGameMenu.Ani[4].Play("menu_xon_ani", -1);
                            break;
                        case "EpisodeScene":
                            GameFlow.Flow.canvas_InGameMenu.Ani[5].Play("menu_xon_ani", -1);
                            break;


                    }
                    // pressclue
                    GameFlow.Flow.onPressBtn();

                    // 머트리얼 변경
                    if (obj.name != "waypoint2")
                    {
                        if (GameFlow.Flow.outlineControl != null)
                        {
                            GameFlow.Flow.outlineControl.PressObject(obj);
                        }
                    }
                }
                else
                {
                    // When the selection completes, Profile's SelectNum is read, the name is
                    // stored in stName and InGameonSelectClue runs. The outline is removed
                    // afterwards.
                    if (GameFlow.Flow.scAim.getSelect())
                    {
                        if (obj.name.Equals("Profile"))
                        {
                            PersonSelect = obj.transform.GetComponent<Canvas_PersonInfo>().SelectNum;
                        }

                        GameFlow.Flow.stName = obj.name;
                        InGameonSelectClue();

                        if (GameFlow.Flow.outlineControl != null)
                        {
                            GameFlow.Flow.outlineControl.ReleaseObject();
                        }
                    }
                }
            }
            else
            {
                // 포인팅 된 곳이 없으면 릴리즈 시킴
                switch (GameFlow.Flow.stPressName)
                {
                    // The target is not selectable. The release animation keyed by its own name
                    // plays, which matters only for a known button whose state does not accept it.
                    case "EpisodeEnd":
                        GameFlow.Flow.canvas_Arrest.animator[0].Play("e_btn_ani2", -1);
                        break;
                    case "EpisodeGiveUp":
                        GameFlow.Flow.canvas_Arrest.animator[1].Play("e_btn_ani2", -1);
                        break;
                    case "RePointOut":
                        GameFlow.Flow.canvas_Arrest.animator[2].Play("e_btn_ani2", -1);
                        break;

                    case "Select":
                        GameFlow.Flow.canvas_EpisodeInfo.BtnObj.GetComponent<Animator>().Play("e_btn_ani2", -1);
                        break;

                    case "BackBtn":
                    case "LobbyBtn":
                    case "EpisodeBackBtn":
                        GameFlow.Flow.PressObject.GetComponent<Animator>().Play("gamemenu_off_ani", -1);
                        break;

                    case "Menu":
                        GameFlow.Flow.canvas_InGameMenu.Ani[2].Play("menu_xoff_ani", -1);
                        break;
                    case "Evidence":
                        GameFlow.Flow.canvas_InGameMenu.Ani[3].Play("menu_xoff_ani", -1);
                        break;
                    case "PointOut":
                        GameFlow.Flow.canvas_InGameMenu.Ani[4].Play("menu_xoff_ani", -1);
                        break;
                    case "EpisodeScene":
                        GameFlow.Flow.canvas_InGameMenu.Ani[5].Play("menu_xoff_ani", -1);
                        break;
                }

                // releaseclue 
                GameFlow.Flow.onReleaseBtn();

                // Outlines are removed on release only once tutorial 3 is done; before that, any
                // outline stays in place.
                if (GameFlow.Flow.Tutorial[3] == true)
                {
                    if (GameFlow.Flow.outlineControl != null)
                    {
                        GameFlow.Flow.outlineControl.ReleaseObject();
                    }
                }
            }
        }
        else
        {
            // Nothing was hit, so stPressName still holds the last hit name and that button is
            // animated back. The press is released and, after tutorial 3, the outline is removed.
            // The OutlineController is also created here if it is missing.
            switch (GameFlow.Flow.stPressName)
            {
                case "EpisodeEnd":
                    GameFlow.Flow.canvas_Arrest.animator[0].Play("e_btn_ani2", -1);
                    break;
                case "EpisodeGiveUp":
                    GameFlow.Flow.canvas_Arrest.animator[1].Play("e_btn_ani2", -1);
                    break;
                case "RePointOut":
                    GameFlow.Flow.canvas_Arrest.animator[2].Play("e_btn_ani2", -1);
                    break;

                case "Select":
                    GameFlow.Flow.canvas_EpisodeInfo.BtnObj.GetComponent<Animator>().Play("e_btn_ani2", -1);
                    break;

                case "BackBtn":
                case "LobbyBtn":
                case "EpisodeBackBtn":
                    GameFlow.Flow.PressObject.GetComponent<Animator>().Play("gamemenu_off_ani", -1);
                    break;

                case "Menu":
                    GameFlow.Flow.canvas_InGameMenu.Ani[2].Play("menu_xoff_ani", -1);
                    break;
                case "Evidence":
                    GameFlow.Flow.canvas_InGameMenu.Ani[3].Play("menu_xoff_ani", -1);
                    break;
                case "PointOut":
                    GameFlow.Flow.canvas_InGameMenu.Ani[4].Play("menu_xoff_ani", -1);
                    break;
                case "EpisodeScene":
                    GameFlow.Flow.canvas_InGameMenu.Ani[5].Play("menu_xoff_ani", -1);
                    break;
            }

            // releaseclue 
            GameFlow.Flow.onReleaseBtn();

            // 머트리얼 변경을 위해
            if (GameFlow.Flow.outlineControl == null)
            {
                GameFlow.Flow.outlineControl = GameFlow.Flow.gameObject.AddComponent<OutlineController>();
            }

            if (GameFlow.Flow.Tutorial[3] == true)
            {
                GameFlow.Flow.outlineControl.ReleaseObject();
            }
        }
    }

    //------------------------- 인게임 선택 -------------------------
    private void InGameonSelectClue()
    {
        // Targets in the base state choose their own sound below. Every other state plays sfx_pop
        // here.
        if (GameFlow.Flow.CurrentInGameState != GameFlow.InGameState.Base)
        {
            SoundManager.Audio.SoundPlay(3, "sfx_pop");
        }

        GameFlow.Flow.isSelected = true;
        GameFlow.Flow.scAim.onRelease();

        // CameraManagerObj is resolved here because the room moves below and the evidence
        // coroutines they start all use it.
        if (CameraManagerObj == null)
            CameraManagerObj = GameObject.Find("CameraManager");

        string strPopupMsg = string.Empty;
        string strOKBtn = string.Empty;
        string strCancelBtn = string.Empty;

        switch (GameFlow.Flow.CurrentInGameState)
        {
            case GameFlow.InGameState.Base:

                // For an evidence sign, bEvidence stays true when its number is not yet among the
                // collected records (GetEpisodeEvidenceData). A new item goes to EvidenceGet and a
                // collected one to EvidenceGet2. The number is taken from stPressName, which
                // equals stName on the frame of selection.
                if (GameFlow.Flow.stName.Contains("raycast_sign"))
                {
                    string strName = GameFlow.Flow.stPressName.Replace("raycast_sign", "");
                    bool bEvidence = true;


                    for (int i = 0; i < CsvLoading.Csv.GetEpisodeEvidenceData.Count; i++)
                    {
                        if (string.Equals(CsvLoading.Csv.GetEpisodeEvidenceData[i]["ev_no"].ToString(), strName))
                        {
                            bEvidence = false;
                        }
                    }

                    if (bEvidence)
                    {
                        // Picking evidence 200 while tutorial 4 is open completes that tutorial:
                        // the flag is set, the tutorial text cleared, the channel 4 voice stopped
                        // and the outline removed.
                        if(GameFlow.Flow.Tutorial[4] == false && strName == "200")
                        {
                            GameFlow.Flow.Tutorial[4] = true;
                            GameFlow.Flow.gvrMain.Navigation.GetComponent<Navigation>().SetTutorialInfo(string.Empty, 4);
                            SoundManager.Audio.SoundOff(4);

                            if (GameFlow.Flow.outlineControl != null)
                            {
                                GameFlow.Flow.outlineControl.ReleaseObject();
                            }
                        }
                        StartCoroutine("EvidenceGet");
                    }
                    else
                    {
                        StartCoroutine("EvidenceGet2");
                    }
                }
                else if (GameFlow.Flow.stName.Contains("waypoint"))
                {
                    // Moving to another room cancels any evidence in progress by clearing
                    // stEvidencePressName, one of the conditions that blocks in-game input in
                    // Update.
                    SoundManager.Audio.SoundPlay(3, "sfx_step");
                    GameFlow.Flow.stEvidencePressName = string.Empty;
                }
                else
                {
                    SoundManager.Audio.SoundPlay(3, "sfx_pop");
                }

                // For room moves, each case turns off all ColliderActive colliders, stores the
                // CAMERA_CLUE code in currentPos and calls WayPointMove. WayPointCheck turns the
                // colliders back on on arrival.
                switch (GameFlow.Flow.stName)
                {
                    case "waypoint1":
                        CameraManagerObj.GetComponent<ColliderActive>().AllActiveOff(string.Empty);
                        currentPos = AimManager.CAMERA_CLUE1;
                        // In episode 201 the guide arrows for waypoints 0 and 2 and all four
                        // evidence arrows are switched off during the move. WayPointCheck decides
                        // which to show again.
                        if (CsvLoading.Csv.EpisodeData[GameFlow.Flow.nSelect]["ep_id"].ToString() == "201") {
                            GameObject.Find("CameraManager").GetComponent<ArrowGuide>().SetWayPoint(0, false);
                            GameObject.Find("CameraManager").GetComponent<ArrowGuide>().SetWayPoint(2, false);

                            GameObject.Find("CameraManager").GetComponent<ArrowGuide>().SetEvidence(0, false);
                            GameObject.Find("CameraManager").GetComponent<ArrowGuide>().SetEvidence(1, false);
                            GameObject.Find("CameraManager").GetComponent<ArrowGuide>().SetEvidence(2, false);
                            GameObject.Find("CameraManager").GetComponent<ArrowGuide>().SetEvidence(3, false);
                        }
                        WayPointMove();
                        break;

                    case "waypoint2":
                        // The first selection of waypoint2 completes tutorial 3 and stops its
                        // voice. In episode 201 it also marks waypoint guide 1 as done and
                        // switches that arrow off.
                        if (GameFlow.Flow.Tutorial[3] == false)
                        {
                            GameFlow.Flow.Tutorial[3] = true;
                            GameFlow.Flow.gvrMain.Navigation.GetComponent<Navigation>().SetTutorialInfo(string.Empty, 3);
                            SoundManager.Audio.SoundOff(4);

                            if (GameFlow.Flow.outlineControl != null)
                            {
                                GameFlow.Flow.outlineControl.ReleaseObject();
                            }

                            if (CsvLoading.Csv.EpisodeData[GameFlow.Flow.nSelect]["ep_id"].ToString() == "201") {
                                GameObject.Find("CameraManager").GetComponent<ArrowGuide>().SetWayPointCheck(1, true);
                                GameObject.Find("CameraManager").GetComponent<ArrowGuide>().SetWayPoint(1, false);
                                GameObject.Find("CameraManager").GetComponent<ArrowGuide>().SetWayPoint(0, false);
                                GameObject.Find("CameraManager").GetComponent<ArrowGuide>().SetWayPoint(2, false);

                                GameObject.Find("CameraManager").GetComponent<ArrowGuide>().SetEvidence(0, false);
                                GameObject.Find("CameraManager").GetComponent<ArrowGuide>().SetEvidence(1, false);
                                GameObject.Find("CameraManager").GetComponent<ArrowGuide>().SetEvidence(2, false);
                                GameObject.Find("CameraManager").GetComponent<ArrowGuide>().SetEvidence(3, false);   
                            }
                        }
                        if (CsvLoading.Csv.EpisodeData[GameFlow.Flow.nSelect]["ep_id"].ToString() == "201") {
                            GameObject.Find("CameraManager").GetComponent<ArrowGuide>().SetWayPoint(0, false);
                            GameObject.Find("CameraManager").GetComponent<ArrowGuide>().SetWayPoint(2, false);

                            GameObject.Find("CameraManager").GetComponent<ArrowGuide>().SetEvidence(0, false);
                            GameObject.Find("CameraManager").GetComponent<ArrowGuide>().SetEvidence(1, false);
                            GameObject.Find("CameraManager").GetComponent<ArrowGuide>().SetEvidence(2, false);
                            GameObject.Find("CameraManager").GetComponent<ArrowGuide>().SetEvidence(3, false);
                        }

                        CameraManagerObj.GetComponent<ColliderActive>().AllActiveOff(string.Empty);
                        currentPos = AimManager.CAMERA_CLUE2;
                        WayPointMove();
                        break;

                    case "waypoint3":
                        CameraManagerObj.GetComponent<ColliderActive>().AllActiveOff(string.Empty);
                        currentPos = AimManager.CAMERA_CLUE3;
                        if (CsvLoading.Csv.EpisodeData[GameFlow.Flow.nSelect]["ep_id"].ToString() == "201") {
                            GameObject.Find("CameraManager").GetComponent<ArrowGuide>().SetWayPoint(0, false);
                            GameObject.Find("CameraManager").GetComponent<ArrowGuide>().SetWayPoint(2, false);

                            GameObject.Find("CameraManager").GetComponent<ArrowGuide>().SetEvidence(0, false);
                            GameObject.Find("CameraManager").GetComponent<ArrowGuide>().SetEvidence(1, false);
                            GameObject.Find("CameraManager").GetComponent<ArrowGuide>().SetEvidence(2, false);
                            GameObject.Find("CameraManager").GetComponent<ArrowGuide>().SetEvidence(3, false);
                        }
                        WayPointMove();
                        break;
                    case "waypoint4":
                        CameraManagerObj.GetComponent<ColliderActive>().AllActiveOff(string.Empty);
                        currentPos = AimManager.CAMERA_CLUE4;

                        WayPointMove();
                        break;
                    case "waypoint5":
                        CameraManagerObj.GetComponent<ColliderActive>().AllActiveOff(string.Empty);
                        currentPos = AimManager.CAMERA_CLUE5;
                        WayPointMove();
                        break;
                    case "waypoint6":
                        CameraManagerObj.GetComponent<ColliderActive>().AllActiveOff(string.Empty);
                        currentPos = AimManager.CAMERA_CLUE6;
                        WayPointMove();
                        break;

                    case "EvidenceSearchObj":
                    case "GameMenu":
                    case "GameMenu2":


                    // The search object and the game menus open the in-game menu and reset
                    // EvidenceSelect to 0.
                    EvidenceSelect = 0;

                        // Any hand-held evidence is put back: the original is shown, the hand
                        // destroyed, and bEvidenceThink and stEvidencePressName cleared. The menu
                        // then opens and the state becomes EvidenceSearch.
                        if (GameFlow.Flow.handObj != null)
                        {
                            if (GameFlow.Flow.canvas_EvidencePopup != null)
                            {
                                GameFlow.Flow.canvas_EvidencePopup.GetComponent<Canvas_EvidencePopup>().CheckingCamera();
                            }
                            GameFlow.Flow.handObj.GetComponent<HandMotion>().original.SetActive(true);
                            GameObject.DestroyObject(GameFlow.Flow.handObj);
                            GameFlow.Flow.bEvidenceThink = false;
                            GameFlow.Flow.stEvidencePressName = string.Empty;
                        }

                        GameFlow.Flow.canvas_InGameMenu.OpenMenu();
                    GameFlow.Flow.SetInGameState(InGameState.EvidenceSearch);

                        break;
                    case "Ads":

                        // The Ads target shows a rewarded ad, and HandleShowResult receives its
                        // outcome.
                        ShowRewardedAd();

                    break;

                }
                break;
            case GameFlow.InGameState.EvidenceSearch:
                switch (GameFlow.Flow.stName)
                {
                    case "Menu":
                        // Each menu button is reset to its normal animation before acting. Menu
                        // closes back to Base.
                        GameFlow.Flow.canvas_InGameMenu.Ani[2].Play("menu_xnomal_ani", -1);

                        GameFlow.Flow.canvas_InGameMenu.CloseMenu();
                        GameFlow.Flow.SetInGameState(InGameState.Base);
                        break;
                    case "Evidence":
                        GameFlow.Flow.canvas_InGameMenu.Ani[3].Play("menu_xnomal_ani", -1);

                        GameFlow.Flow.canvas_InGameMenu.EvidenceOpen();
                        GameFlow.Flow.SetInGameState(InGameState.Evidence);

                        // Opening the evidence list stores the collected count at that moment in
                        // EvidenceGetBase, for example 3 when three items are held.
                        GameFlow.Flow.EvidenceGetBase = CsvLoading.Csv.GetEpisodeEvidenceData.Count;

                        break;
                    case "PointOut":
                        GameFlow.Flow.canvas_InGameMenu.Ani[4].Play("menu_xnomal_ani", -1);

                        GameFlow.Flow.canvas_InGameMenu.PointOutOpen();
                        GameFlow.Flow.SetInGameState(InGameState.PointOut);
                        break;
                    case "EpisodeScene":
                        GameFlow.Flow.canvas_InGameMenu.Ani[5].Play("menu_xnomal_ani", -1);

                        GameFlow.Flow.canvas_InGameMenu.EpisodeScene();

                        break;
                }
                break;
            case InGameState.Evidence:
                switch (GameFlow.Flow.stName)
                {
                    case "Menu":

                        // Menu hides any open evidence detail, closes the list and returns to
                        // EvidenceSearch.
                        if (GameFlow.Flow.canvas_EvidenceInfoPopup != null)
                            GameFlow.Flow.canvas_EvidenceInfoPopup.gameObject.SetActive(false);

                        GameFlow.Flow.canvas_InGameMenu.EvidenceClose();
                        GameFlow.Flow.SetInGameState(InGameState.EvidenceSearch);
                        break;

                    case "Evidence1":
                    case "Evidence2":
                    case "Evidence3":
                    case "Evidence4":
                    case "Evidence5":
                    case "Evidence6":
                    case "Evidence7":
                    case "Evidence8":
                    case "Evidence9":
                    case "Evidence10":
                    case "Evidence11":
                    case "Evidence12":
                    case "Evidence13":
                    case "Evidence14":
                    case "Evidence15":
                    case "Evidence16":
                        // The evidence info popup is fetched once at 3×3×1. It is ordered at
                        // sibling 5 with navigation at 12, so navigation draws over it. It is then
                        // placed at PrefabTransform facing AimAngleY and filled for
                        // EvidenceSelect.
                        if (GameFlow.Flow.canvas_EvidenceInfoPopup == null)
                        {
                            GameObject INFOPopUpPrefab = GameObject.Find("Canvas").GetComponent<CanvasBase>().canvas_EvidenceInfoPopup.gameObject;
                            INFOPopUpPrefab.transform.localScale = new Vector3(3, 3, 1);
                            INFOPopUpPrefab.name = INFOPopUpPrefab.name.Replace("(Clone)", "");
                            GameFlow.Flow.canvas_EvidenceInfoPopup = INFOPopUpPrefab.GetComponent<Canvas_EvidenceInfoPopup>();
                        }
                        GameFlow.Flow.canvas_EvidenceInfoPopup.GetComponent<RectTransform>().SetSiblingIndex(5);
                        GameFlow.Flow.gvrMain.Navigation.GetComponent<RectTransform>().SetSiblingIndex(12);

                        GameFlow.Flow.canvas_EvidenceInfoPopup.gameObject.SetActive(true);
                        GameFlow.Flow.canvas_EvidenceInfoPopup.transform.position = GameFlow.Flow.PrefabTransform.position;
                        GameFlow.Flow.canvas_EvidenceInfoPopup.transform.localEulerAngles = new Vector3(0, GameFlow.Flow.AimAngleY, 0);

                        GameFlow.Flow.canvas_EvidenceInfoPopup.SetEvidenceInfo(EvidenceSelect);

                        break;


                    default:
                        break;


                }
                break;
            case GameFlow.InGameState.EvidenceSearchOn:

                switch (GameFlow.Flow.stName)
                {
                    case "ObjConfirmation":
                        // ObjConfirmation clears bMove and returns to the base state.
                        GameFlow.Flow.bMove = false;
                        GameFlow.Flow.SetInGameState(InGameState.Base);
                        if (!GameFlow.Flow.AllEvidenceGet)
                        {
                            if (CsvLoading.Csv.GetEpisodeEvidenceData.Count == int.Parse(CsvLoading.Csv.EpisodeData[GameFlow.Flow.nSelect]["num_evidence"].ToString()))
                            {
                            }
                        }

                        break;

                        case "RePointOut":

                            // The re-point-out message is formatted with the current GamePoint as
                            // its first argument, and the answer is handled as EvidenceRePointOut.
                            strPopupMsg = string.Format(GameFlow.GetStringTex("msgRePointOut"), GameFlow.Flow.GamePoint);
                            strOKBtn = GameFlow.GetStringTex("btnOk");
                            strCancelBtn = GameFlow.GetStringTex("btnCancel");


                            if (GameFlow.Flow.canvas_Popup == null)
                            {
                                GameObject CPopUpObj = GameObject.Find("Canvas").GetComponent<CanvasBase>().canvas_Popup.gameObject;
                                CPopUpObj.transform.localScale = new Vector3(3, 3, 1);
                                CPopUpObj.name = CPopUpObj.name.Replace("(Clone)", "");
                                GameFlow.Flow.canvas_Popup = CPopUpObj.GetComponent<Canvas_Popup>();

                                GameFlow.Flow.canvas_Popup.gameObject.SetActive(true);
                                GameFlow.Flow.canvas_Popup.SetPopup(1, 0, strOKBtn, strPopupMsg, strCancelBtn, string.Empty, string.Empty, Canvas_Popup.OpenPopupType.EvidenceRePointOut);

                            }
                            else
                            {
                                GameFlow.Flow.canvas_Popup.gameObject.SetActive(true);
                                GameFlow.Flow.canvas_Popup.SetPopup(1, 0, strOKBtn, strPopupMsg, strCancelBtn, string.Empty, string.Empty, Canvas_Popup.OpenPopupType.EvidenceRePointOut);
                            }

                            break;

                    case "EpisodeGiveUp":
                        // Giving up asks for confirmation with an ArrestFailEpisodeSelect popup.
                        strPopupMsg = GameFlow.GetStringTex("MsgGiveUp");
                        strOKBtn = GameFlow.GetStringTex("btnOk");
                        strCancelBtn = GameFlow.GetStringTex("btnCancel");

                        if (GameFlow.Flow.canvas_Popup == null)
                        {
                            GameObject CPopUpObj = GameObject.Find("Canvas").GetComponent<CanvasBase>().canvas_Popup.gameObject;                            
                            CPopUpObj.transform.localScale = new Vector3(3, 3, 1);
                            CPopUpObj.name = CPopUpObj.name.Replace("(Clone)", "");
                            GameFlow.Flow.canvas_Popup = CPopUpObj.GetComponent<Canvas_Popup>();                            
                            GameFlow.Flow.canvas_Popup.gameObject.SetActive(true);
                            GameFlow.Flow.canvas_Popup.SetPopup(1, 0, strOKBtn, strPopupMsg, strCancelBtn,  string.Empty, string.Empty, Canvas_Popup.OpenPopupType.ArrestFailEpisodeSelect);
                        }
                        else
                        {
                            GameFlow.Flow.canvas_Popup.gameObject.SetActive(true);
                            GameFlow.Flow.canvas_Popup.SetPopup(1, 0, strOKBtn, strPopupMsg, strCancelBtn,  string.Empty, string.Empty, Canvas_Popup.OpenPopupType.ArrestFailEpisodeSelect);
                        }

                        break;
                }

                break;
            case GameFlow.InGameState.PointOut:
                switch (GameFlow.Flow.stName)
                {
                    case "Profile":
                        // In the point-out state, Profile shows the person picked by PersonSelect.
                        // Select accuses that person through SelectPointOut and moves to the
                        // Arrest state.
                        GameFlow.Flow.canvas_EpisodeInfo.SetPersonlInfo(PersonSelect);
                        break;

                    case "Select":
                        GameFlow.Flow.canvas_EpisodeInfo.BtnObj.GetComponent<Animator>().Play("e_btn_ani2", -1);
                        GameFlow.Flow.canvas_EpisodeInfo.SelectPointOut(PersonSelect);
                        GameFlow.Flow.SetInGameState(InGameState.Arrest);
                        break;

                    case "BackBtn":
                        // BackBtn returns to the in-game menu.
                        GameFlow.Flow.SetInGameState(InGameState.EvidenceSearch);
                        GameFlow.Flow.canvas_InGameMenu.PointOutClose();
                        break;

                    default:
                        break;
                }

                break;
            case GameFlow.InGameState.Arrest:

                switch (GameFlow.Flow.stName)
                {


                    case "EpisodeEnd":

                        // During the episode-open tutorial, the end shows a one-button
                        // FirstEpisodeComplete popup with no cancel label; its Close resets the
                        // episode and loads Office1.
                        if (GameFlow.Flow.EpisodeOpenTutorial == true)
                        {
                            strPopupMsg = GameFlow.GetStringTex("msgEp1Reward");
                            strOKBtn = GameFlow.GetStringTex("btnOk");

                            if (GameFlow.Flow.canvas_Popup == null)
                            {
                                GameObject CPopUpObj = GameObject.Find("Canvas").GetComponent<CanvasBase>().canvas_Popup.gameObject;                                
                                CPopUpObj.transform.localScale = new Vector3(3, 3, 1);
                                CPopUpObj.name = CPopUpObj.name.Replace("(Clone)", "");
                                GameFlow.Flow.canvas_Popup = CPopUpObj.GetComponent<Canvas_Popup>();                                
                            }
                            GameFlow.Flow.canvas_Popup.gameObject.SetActive(true);
                            GameFlow.Flow.canvas_Popup.SetPopup(0, 0, strOKBtn, strPopupMsg, string.Empty, string.Empty, string.Empty, Canvas_Popup.OpenPopupType.FirstEpisodeComplete);
                            
                        }
                        else
                        {
                            // Otherwise a positive nSelect hides that episode's arrest-success
                            // canvas (1 hides EP2, 2 hides EP3) and shows the epilogue. An nSelect
                            // of 0 goes straight to EpisodeEndToOffice.
                            if (GameFlow.Flow.nSelect > 0)
                            {

                                switch (GameFlow.Flow.nSelect)
                                {
                                    case 0:
                                        GameFlow.Flow.canvas_ArrestSucess_EP1.gameObject.SetActive(false);
                                        break;

                                    case 1:
                                        GameFlow.Flow.canvas_ArrestSucess_EP2.gameObject.SetActive(false);
                                        break;

                                    case 2:
                                        GameFlow.Flow.canvas_ArrestSucess_EP3.gameObject.SetActive(false);
                                        break;


                                }

                                // The epilogue is fetched once at 3×3×1. SetEpilogue prepares it,
                                // its plane is shown, and it is placed at PrefabTransform facing
                                // AimAngleY.
                                if (GameFlow.Flow.epilogue == null)
                                {
                                    GameObject epilogueObj = GameObject.Find("Canvas").GetComponent<CanvasBase>().epilogue.gameObject;                                    
                                    epilogueObj.transform.localScale = new Vector3(3, 3, 1);
                                    epilogueObj.name = epilogueObj.name.Replace("(Clone)", "");
                                    GameFlow.Flow.epilogue = epilogueObj.GetComponent<Epilogue>();

                                }

                                GameFlow.Flow.epilogue.SetEpilogue();
                                GameFlow.Flow.gvrMain.epilogueplane.SetActive(true);

                                GameFlow.Flow.epilogue.transform.position = GameFlow.Flow.PrefabTransform.position;
                                GameFlow.Flow.epilogue.transform.localEulerAngles = new Vector3(0, GameFlow.Flow.AimAngleY, 0);
                            }
                            else
                            {
                                EpisodeEndToOffice();
                            }
                        }


                        break;

                    case "EpisodeGiveUp":
                        // Giving up from the arrest screen animates its button back and asks for
                        // confirmation with an ArrestFailEpisodeSelect popup.
                        GameFlow.Flow.canvas_Arrest.animator[1].Play("e_btn_ani2", -1);

                        strPopupMsg = GameFlow.GetStringTex("MsgGiveUp");
                        strOKBtn = GameFlow.GetStringTex("btnOk");
                        strCancelBtn = GameFlow.GetStringTex("btnCancel");

                        if (GameFlow.Flow.canvas_Popup == null)
                        {
                            GameObject CPopUpObj = GameObject.Find("Canvas").GetComponent<CanvasBase>().canvas_Popup.gameObject;                           
                            CPopUpObj.transform.localScale = new Vector3(3, 3, 1);
                            CPopUpObj.name = CPopUpObj.name.Replace("(Clone)", "");
                            GameFlow.Flow.canvas_Popup = CPopUpObj.GetComponent<Canvas_Popup>();
                            GameFlow.Flow.canvas_Popup.gameObject.SetActive(true);
                            GameFlow.Flow.canvas_Popup.SetPopup(1, 0, strOKBtn, strPopupMsg, strCancelBtn,  string.Empty, string.Empty, Canvas_Popup.OpenPopupType.ArrestFailEpisodeSelect);
                        }
                        else
                        {
                            GameFlow.Flow.canvas_Popup.gameObject.SetActive(true);
                            GameFlow.Flow.canvas_Popup.SetPopup(1, 0, strOKBtn, strPopupMsg, strCancelBtn,  string.Empty, string.Empty, Canvas_Popup.OpenPopupType.ArrestFailEpisodeSelect);
                        }

                        break;

                    case "RePointOut":

                        GameFlow.Flow.canvas_Arrest.animator[2].Play("e_btn_ani2", -1);

                        // The message carries the current GamePoint. For episode 201 the
                        // msgEp1Free text is appended to it.
                        strPopupMsg = string.Format(GameFlow.GetStringTex("msgRePointOut"), GameFlow.Flow.GamePoint);

                        if (CsvLoading.Csv.EpisodeData[GameFlow.Flow.nSelect]["ep_id"].ToString() == "201")
                        {
                            strPopupMsg += GameFlow.GetStringTex("msgEp1Free");
                        }

                        strOKBtn = GameFlow.GetStringTex("btnOk");
                        strCancelBtn = GameFlow.GetStringTex("btnCancel");
                        if (GameFlow.Flow.canvas_Popup == null)
                        {
                            GameObject CPopUpObj = GameObject.Find("Canvas").GetComponent<CanvasBase>().canvas_Popup.gameObject;                            
                            CPopUpObj.transform.localScale = new Vector3(3, 3, 1);
                            CPopUpObj.name = CPopUpObj.name.Replace("(Clone)", "");
                            GameFlow.Flow.canvas_Popup = CPopUpObj.GetComponent<Canvas_Popup>();
                            GameFlow.Flow.canvas_Popup.gameObject.SetActive(true);
                            GameFlow.Flow.canvas_Popup.SetPopup(1, 0, strOKBtn, strPopupMsg, strCancelBtn, string.Empty, string.Empty, Canvas_Popup.OpenPopupType.RePointOut);
                        }
                        else
                        {
                            GameFlow.Flow.canvas_Popup.gameObject.SetActive(true);
                            GameFlow.Flow.canvas_Popup.SetPopup(1, 0, strOKBtn, strPopupMsg, strCancelBtn, string.Empty, string.Empty, Canvas_Popup.OpenPopupType.RePointOut);
                        }

                        break;

                    case "Close":
                        // Close runs the full episode reset written out inline, the same sequence
                        // as EpisodeEndToOffice. Evidence lists and counters are cleared, bGameEnd
                        // is set so the office computer can be pressed again, channels 3 and 4 are
                        // paused, and both states are reset before Office1 loads.
                        GameFlow.Flow.AllEvidenceGet = false;
                        GameFlow.Flow.AllEvidenceGetOffice = false;
                        GameFlow.Flow.CallCheck = false;
                        CsvLoading.Csv.GetEpisodeEvidenceData.Clear();
                        CsvLoading.Csv.EpisodeEvidenceData.Clear();
                        GameFlow.Flow.TrueEvidences = 0;
                        GameFlow.Flow.TrueSuggestEvidences = 0;
                        GameFlow.Flow.CurrentTrueSuggestEvidence = false;
                        GameFlow.Flow.EvidenceSearchItemUsed = false;
                        GameFlow.Flow.EvidenceSearchItem = 0;
                        GameFlow.Flow.bGameEnd = true;

                        SoundManager.Audio.SoundPause(3);
                        SoundManager.Audio.SoundPause(4);
                        GameFlow.Flow.InGameStep = 0;
                        GameFlow.Flow.SetGameState(GameFlow.GameFlowState.EpisodeSelect);
                        GameFlow.Flow.SetInGameState(InGameState.Base);

                        SceneManager.LoadSceneAsync("Office1");
                        break;

                    default:
                        break;
                }



                break;

        }

        // releaseclue
        GameFlow.Flow.onReleaseBtn();

        // 조작 딜레이
        GameFlow.Flow.AimCheck = true;
        // This starts the input pause that TimeCheck ends.
        GameFlow.Flow.startTime = System.DateTime.Now;
    }

    /// <summary>
    /// Handles a first-time pick of evidence after waiting GameFlow.Flow.playtime. bSound and bAdd
    /// are cleared first; bSound later tells GetEpisodeEvidenceDataAdd whether to hold back the
    /// pickup sound. Static evidence opens a rotating popup and is recorded here. Movable evidence
    /// is cloned and grabbed by a spawned hand and is not recorded in this coroutine.
    /// </summary>
    IEnumerator EvidenceGet()
    {
        GameFlow.Flow.bSound = false;
        GameFlow.Flow.bAdd = false;
        yield return new WaitForSeconds(GameFlow.Flow.playtime);

        // All ColliderActive colliders are turned on again before the popup opens.
        CameraManagerObj.GetComponent<ColliderActive>().AllActiveOn();

        // Episode 201 maps evidence to guide arrows: 100 to slot 0, 101 to 1, 200 to 2 and 300 to
        // 3. The picked one is switched off, and 200 also hides the guide Arrow.
        if (CsvLoading.Csv.EpisodeData[GameFlow.Flow.nSelect]["ep_id"].ToString() == "201") {
            if (GameFlow.Flow.stPressName.Replace("raycast_sign", "") == "100") {
                GameObject.Find("CameraManager").GetComponent<ArrowGuide>().SetEvidence(0, false);
            }
            else if (GameFlow.Flow.stPressName.Replace("raycast_sign", "") == "101") {
                GameObject.Find("CameraManager").GetComponent<ArrowGuide>().SetEvidence(1, false);
            }
            else if (GameFlow.Flow.stPressName.Replace("raycast_sign", "") == "200") {
                GameObject.Find("CameraManager").GetComponent<ArrowGuide>().SetEvidence(2, false);
                GameFlow.Flow.Arrow.SetActive(false);
            }
            else if (GameFlow.Flow.stPressName.Replace("raycast_sign", "") == "300") {
                GameObject.Find("CameraManager").GetComponent<ArrowGuide>().SetEvidence(3, false);
            }
        }

        // Evidence counts as static when the pressed object has no child named Object. A pressed
        // object with such a child gets the hand sequence instead.
        bool bStatic = GameFlow.Flow.PressObject.transform.FindChild("Object") == null ? true : false;

        if (!bStatic)
        {
            // Only one evidence clone exists at a time, so the previous one is destroyed and
            // outlines are turned off. The pressed object is duplicated under the same parent with
            // its scale and position. The clone's collider is disabled so the gaze ray ignores it.
            if (GameFlow.Flow.evidenceModel != null)
            {
                GameObject.DestroyObject(GameFlow.Flow.evidenceModel);
            }

            CameraManagerObj.GetComponent<ColliderActive>().EvidenceOutLine(false);

            GameObject PhoneMenuObj = GameObject.Instantiate(GameFlow.Flow.PressObject) as GameObject;
            PhoneMenuObj.transform.parent = GameFlow.Flow.PressObject.transform.parent;
            GameFlow.Flow.evidenceModel = PhoneMenuObj;
            GameFlow.Flow.evidenceModel.transform.localScale = GameFlow.Flow.PressObject.transform.localScale;
            GameFlow.Flow.evidenceModel.transform.position = GameFlow.Flow.PressObject.transform.position;

            GameFlow.Flow.evidenceModel.GetComponent<BoxCollider>().enabled = false;
        }

        // The popup is fetched once at 6×6×6. It is placed at the pressed object, or at its
        // Canvas_EvidencePopupPos anchor when one exists.
        if (GameFlow.Flow.canvas_EvidencePopup == null)
        {
            GameObject EvidencePopupObj = GameObject.Find("Canvas").GetComponent<CanvasBase>().canvas_EvidencePopup.gameObject;
            EvidencePopupObj.transform.localScale = new Vector3(6, 6, 6);
            EvidencePopupObj.name = EvidencePopupObj.name.Replace("(Clone)", "");
            GameFlow.Flow.canvas_EvidencePopup = EvidencePopupObj.GetComponent<Canvas_EvidencePopup>();            
        }
        GameFlow.Flow.canvas_EvidencePopup.transform.position = GameFlow.Flow.PressObject.transform.position;

        if (GameFlow.Flow.PressObject.GetComponent<Canvas_EvidencePopupPos>() != null)
        {
            GameFlow.Flow.canvas_EvidencePopup.transform.position = GameFlow.Flow.PressObject.GetComponent<Canvas_EvidencePopupPos>().EvidencePosObj.transform.position;
        }
        GameFlow.Flow.canvas_EvidencePopup.gameObject.SetActive(true);

        // For static evidence, any hand from earlier is removed and its original shown, then the
        // popup rotates.
        if (bStatic)
        {
            if (GameFlow.Flow.handObj != null)
            {
                GameFlow.Flow.handObj.GetComponent<HandMotion>().original.SetActive(true);
                GameObject.DestroyObject(GameFlow.Flow.handObj);
            }
            GameFlow.Flow.canvas_EvidencePopup.SetRotatePopup(true);
        }

        if (!bStatic)
        {
            // For movable evidence, bSound is raised so the pickup sound waits for
            // EvidenceGetThinkCheck. Any old hand is removed, and a new HandObject from Resources
            // is created under the evidence's parent with a HandMotion added.
            GameFlow.Flow.bSound = true;

            if (GameFlow.Flow.handObj != null)
            {
                if (GameFlow.Flow.canvas_EvidencePopup != null)
                {
                    GameFlow.Flow.canvas_EvidencePopup.GetComponent<Canvas_EvidencePopup>().CheckingCamera();
                }

                GameFlow.Flow.handObj.GetComponent<HandMotion>().original.SetActive(true);
                GameObject.DestroyObject(GameFlow.Flow.handObj);
            }

            GameFlow.Flow.handObj = Instantiate(Resources.Load("Prefabs/HandObject")) as GameObject;
            GameFlow.Flow.handObj.transform.parent = GameFlow.Flow.PressObject.transform.parent;            
            GameFlow.Flow.handObj.AddComponent<HandMotion>();

            // The hand starts at the bottom-right corner of the screen, screen point
            // (Screen.width, 0), at the near clip plane. It then looks at the evidence and is
            // tilted by -30° about x and -15° about z.
            Vector3 firstPosition = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0f, Camera.main.nearClipPlane));
            GameFlow.Flow.handObj.transform.position = firstPosition;
            GameFlow.Flow.handObj.transform.LookAt(GameFlow.Flow.PressObject.transform);

            Vector3 angle = GameFlow.Flow.handObj.transform.localEulerAngles;
            GameFlow.Flow.handObj.transform.localEulerAngles = new Vector3(angle.x - 30f, angle.y, angle.z - 15f);

            // HandMotion gets the clone as its target, with the clone's outline removed, and the
            // pressed object as its original. It also gets the popup before SetCatch starts the
            // grab.
            HandMotion handMotion = GameFlow.Flow.handObj.GetComponent<HandMotion>();
            handMotion.target = GameFlow.Flow.evidenceModel.transform;
            if (GameFlow.Flow.outlineControl != null)
            {
                GameFlow.Flow.outlineControl.ReleaseObject(handMotion.target.gameObject);
            }

            handMotion.original = GameFlow.Flow.PressObject;
            handMotion.evidencePopup = GameFlow.Flow.canvas_EvidencePopup;
            handMotion.SetCatch();
        }

        // The pick is recorded in stEvidencePressName, which blocks in-game input in Update while
        // it is set. If a paid search item points at this evidence, its effect is switched off.
        string strName = GameFlow.Flow.stPressName.Replace("raycast_sign", "");
        GameFlow.Flow.stEvidencePressName = GameFlow.Flow.stPressName;

        if (GameFlow.Flow.EvidenceSearchItem != 0 && GameFlow.Flow.EvidenceSearchItem == int.Parse(strName))
        {
            CameraManagerObj.GetComponent<ColliderActive>().EffectActiveOnOff(strName, false);
        }

        // The first evidence record whose ev_no matches fills the popup, and bStatic is passed
        // along with it.
        for (int i = 0; i < CsvLoading.Csv.EpisodeEvidenceData.Count; i++)
        {
            if (string.Equals(CsvLoading.Csv.EpisodeEvidenceData[i]["ev_no"].ToString(), strName))
            {
                GameFlow.Flow.canvas_EvidencePopup.SetEvidenceDetail(CsvLoading.Csv.EpisodeEvidenceData[i], bStatic);
                break;
            }
        }

        // Static evidence is recorded at once. Unless bEvidenceThink is already set, navigation
        // then shows collection progress, formatted from the collected count and num_evidence, or
        // the point-out hint when all are found. Then EvidenceThinkCheck starts.
        if (bStatic)
        {
            for (int i = 0; i < CsvLoading.Csv.EpisodeEvidenceData.Count; i++)
            {
                if (string.Equals(CsvLoading.Csv.EpisodeEvidenceData[i]["ev_no"].ToString(), GameFlow.Flow.stPressName.Replace("raycast_sign", "")))
                {
                    GetEpisodeEvidenceDataAdd(CsvLoading.Csv.EpisodeEvidenceData[i]);
                    break;
                }
            }

            if(GameFlow.Flow.bEvidenceThink == false)
            {
                if (GameFlow.Flow.AllEvidenceGet == false)
                {
                    GameFlow.Flow.gvrMain.Navigation.GetComponent<Navigation>().SetInfo(GameFlow.GetStringTex("guideCollectTit"), string.Format(GameFlow.GetStringTex("guideCollectDesc"), CsvLoading.Csv.GetEpisodeEvidenceData.Count, GameFlow.Flow.num_evidence), string.Empty);
                }
                else
                {
                    GameFlow.Flow.gvrMain.Navigation.GetComponent<Navigation>().SetInfo(GameFlow.GetStringTex("guidePointoutTit"), GameFlow.GetStringTex("guidePointoutDesc"), string.Empty);
                }

                GameFlow.Flow.bEvidenceThink = true;
            }

            StartCoroutine("EvidenceThinkCheck");
        }


    }


    /// <summary>
    /// Adds one evidence record to the collected list unless a record with an equal ev_no
    /// (object.Equals on the stored values) is already there. After an add, EvidenceGetCount
    /// follows the list count and bAdd is raised. In the non-empty branch, reaching num_evidence
    /// sets AllEvidenceGet: with 8 expected, 7 held plus one new makes 8. The sound plays now only
    /// when bSound is false.
    /// </summary>
    public void GetEpisodeEvidenceDataAdd(Dictionary<string, object> evidenceData)
    {
        if (CsvLoading.Csv.GetEpisodeEvidenceData.Count == 0)
        {
            CsvLoading.Csv.GetEpisodeEvidenceData.Add(evidenceData);
            GameFlow.Flow.EvidenceGetCount = CsvLoading.Csv.GetEpisodeEvidenceData.Count;
            GameFlow.Flow.bAdd = true;
            if (!GameFlow.Flow.bSound)
            {
                SoundManager.Audio.SoundPlay(3, "sfx_desc");
            }
        }
        else
        {
            bool bAdd = true;
            for (int i = 0; i < CsvLoading.Csv.GetEpisodeEvidenceData.Count; i++)
            {
                if (object.Equals(CsvLoading.Csv.GetEpisodeEvidenceData[i]["ev_no"], evidenceData["ev_no"]))
                {
                    bAdd = false;
                }
            }

            if (bAdd)
            {
                CsvLoading.Csv.GetEpisodeEvidenceData.Add(evidenceData);
                if (CsvLoading.Csv.GetEpisodeEvidenceData.Count == GameFlow.Flow.num_evidence)
                {
                    GameFlow.Flow.AllEvidenceGet = true;
                }

                GameFlow.Flow.EvidenceGetCount = CsvLoading.Csv.GetEpisodeEvidenceData.Count;
                GameFlow.Flow.bAdd = true;
                if (!GameFlow.Flow.bSound)
                {
                    
                    // The item that completes the set plays sfx_phase_select instead of sfx_desc.
                    if (!GameFlow.Flow.AllEvidenceGet)
                    {
                        SoundManager.Audio.SoundPlay(3, "sfx_desc");
                    }
                    else
                    {
                        SoundManager.Audio.SoundPlay(3, "sfx_phase_select");
                    }
                    
                }
            }
        }
    }

    /// <summary>
    /// In episode 201 this marks the picked evidence's guide as done and switches its arrow off.
    /// Waypoint guide 0 is marked once evidence 0 and 1 are both done, guide 1 after evidence 2,
    /// and guide 2 after evidence 3.
    /// </summary>
    IEnumerator EvidenceThinkCheck()
    {

        if (CsvLoading.Csv.EpisodeData[GameFlow.Flow.nSelect]["ep_id"].ToString() == "201") {
            if (GameFlow.Flow.stPressName.Replace("raycast_sign", "") == "100") {
                GameObject.Find("CameraManager").GetComponent<ArrowGuide>().SetEvidenceCheck(0, true);
                GameObject.Find("CameraManager").GetComponent<ArrowGuide>().SetEvidence(0, false);
            }
            else if (GameFlow.Flow.stPressName.Replace("raycast_sign", "") == "101") {
                GameObject.Find("CameraManager").GetComponent<ArrowGuide>().SetEvidenceCheck(1, true);
                GameObject.Find("CameraManager").GetComponent<ArrowGuide>().SetEvidence(1, false);
            }
            else if (GameFlow.Flow.stPressName.Replace("raycast_sign", "") == "200") {
                GameObject.Find("CameraManager").GetComponent<ArrowGuide>().SetEvidenceCheck(2, true);
                GameObject.Find("CameraManager").GetComponent<ArrowGuide>().SetEvidence(2, false);
            }
            else if (GameFlow.Flow.stPressName.Replace("raycast_sign", "") == "300") {
                GameObject.Find("CameraManager").GetComponent<ArrowGuide>().SetEvidenceCheck(3, true);
                GameObject.Find("CameraManager").GetComponent<ArrowGuide>().SetEvidence(3, false);
            }
            if(GameObject.Find("CameraManager").GetComponent<ArrowGuide>().EpisodeEvidence[0] && GameObject.Find("CameraManager").GetComponent<ArrowGuide>().EpisodeEvidence[1])
            {
                GameObject.Find("CameraManager").GetComponent<ArrowGuide>().SetWayPointCheck(0, true);
            }

            if (GameObject.Find("CameraManager").GetComponent<ArrowGuide>().EpisodeEvidence[2]) {
                GameObject.Find("CameraManager").GetComponent<ArrowGuide>().SetWayPointCheck(1, true);
            }

            if (GameObject.Find("CameraManager").GetComponent<ArrowGuide>().EpisodeEvidence[3]) {
                GameObject.Find("CameraManager").GetComponent<ArrowGuide>().SetWayPointCheck(2, true);
            }
        }

        // After 3 s the evidence's desc text appears as navigation text, with literal backslash-n
        // pairs turned into line breaks.
        yield return new WaitForSeconds(3f);

        string strName = GameFlow.Flow.stPressName.Replace("raycast_sign", "");

        if (GameFlow.Flow.EvidenceSearchItem != 0 && GameFlow.Flow.EvidenceSearchItem == int.Parse(strName))
        {
            CameraManagerObj.GetComponent<ColliderActive>().EffectActiveOnOff(strName, false);
        }

        for (int i = 0; i < CsvLoading.Csv.EpisodeEvidenceData.Count; i++)
        {
            if (string.Equals(CsvLoading.Csv.EpisodeEvidenceData[i]["ev_no"].ToString(), strName))
            {
                string info = CsvLoading.Csv.EpisodeEvidenceData[i]["desc"].ToString().Replace("\\n", "\n");
                GameFlow.Flow.gvrMain.Navigation.GetComponent<Navigation>().SetEvidenceThink(info);
                break;
            }
        }
    }

    /// <summary>
    /// Re-views evidence that is already collected. It runs the same popup and hand sequence as
    /// EvidenceGet but without the sound flags, the episode 201 arrows or the recording. Static
    /// evidence raises bEvidenceThink and shows its description again through EvidenceThinkCheck.
    /// </summary>
    IEnumerator EvidenceGet2()
    {
        yield return new WaitForSeconds(GameFlow.Flow.playtime);


        CameraManagerObj.GetComponent<ColliderActive>().AllActiveOn();

        bool bStatic = GameFlow.Flow.PressObject.transform.FindChild("Object") == null ? true : false;

        if (!bStatic)
        {
            if (GameFlow.Flow.evidenceModel != null)
            {
                GameObject.DestroyObject(GameFlow.Flow.evidenceModel);
            }
            CameraManagerObj.GetComponent<ColliderActive>().EvidenceOutLine(false);
            GameObject PhoneMenuObj = GameObject.Instantiate(GameFlow.Flow.PressObject) as GameObject;
            PhoneMenuObj.transform.parent = GameFlow.Flow.PressObject.transform.parent;
            GameFlow.Flow.evidenceModel = PhoneMenuObj;
            GameFlow.Flow.evidenceModel.transform.localScale = GameFlow.Flow.PressObject.transform.localScale;
            GameFlow.Flow.evidenceModel.transform.position = GameFlow.Flow.PressObject.transform.position;

            GameFlow.Flow.evidenceModel.GetComponent<BoxCollider>().enabled = false;
        }


        if (GameFlow.Flow.canvas_EvidencePopup == null)
        {
            GameObject EvidencePopupObj = GameObject.Find("Canvas").GetComponent<CanvasBase>().canvas_EvidencePopup.gameObject;
            EvidencePopupObj.transform.localScale = new Vector3(6, 6, 6);
            EvidencePopupObj.name = EvidencePopupObj.name.Replace("(Clone)", "");
            GameFlow.Flow.canvas_EvidencePopup = EvidencePopupObj.GetComponent<Canvas_EvidencePopup>();
        }
        GameFlow.Flow.canvas_EvidencePopup.transform.position = GameFlow.Flow.PressObject.transform.position;

        if (GameFlow.Flow.PressObject.GetComponent<Canvas_EvidencePopupPos>() != null)
        {
            GameFlow.Flow.canvas_EvidencePopup.transform.position = GameFlow.Flow.PressObject.GetComponent<Canvas_EvidencePopupPos>().EvidencePosObj.transform.position;
        }
        GameFlow.Flow.canvas_EvidencePopup.gameObject.SetActive(true);

        if (bStatic)
        {
            if (GameFlow.Flow.handObj != null)
            {
                GameFlow.Flow.handObj.GetComponent<HandMotion>().original.SetActive(true);
                GameObject.DestroyObject(GameFlow.Flow.handObj);
            }
            GameFlow.Flow.canvas_EvidencePopup.SetRotatePopup(true);
        }

        if (!bStatic)
        {
            if (GameFlow.Flow.handObj != null)
            {
                if (GameFlow.Flow.canvas_EvidencePopup != null)
                {
                    GameFlow.Flow.canvas_EvidencePopup.GetComponent<Canvas_EvidencePopup>().CheckingCamera();
                }

                GameFlow.Flow.handObj.GetComponent<HandMotion>().original.SetActive(true);
                GameObject.DestroyObject(GameFlow.Flow.handObj);
            }

            GameFlow.Flow.handObj = Instantiate(Resources.Load("Prefabs/HandObject")) as GameObject;
            GameFlow.Flow.handObj.transform.parent = GameFlow.Flow.PressObject.transform.parent;            
            GameFlow.Flow.handObj.AddComponent<HandMotion>();

            Vector3 firstPosition = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width, 0f, Camera.main.nearClipPlane));
            GameFlow.Flow.handObj.transform.position = firstPosition;
            GameFlow.Flow.handObj.transform.LookAt(GameFlow.Flow.PressObject.transform);

            Vector3 angle = GameFlow.Flow.handObj.transform.localEulerAngles;
            GameFlow.Flow.handObj.transform.localEulerAngles = new Vector3(angle.x - 30f, angle.y, angle.z - 15f);

            HandMotion handMotion = GameFlow.Flow.handObj.GetComponent<HandMotion>();
            handMotion.target = GameFlow.Flow.evidenceModel.transform;
            if (GameFlow.Flow.outlineControl != null)
            {
                GameFlow.Flow.outlineControl.ReleaseObject(handMotion.target.gameObject);
            }

            handMotion.original = GameFlow.Flow.PressObject;
            handMotion.evidencePopup = GameFlow.Flow.canvas_EvidencePopup;
            handMotion.SetCatch();
        }

        string strName = GameFlow.Flow.stPressName.Replace("raycast_sign", "");
        GameFlow.Flow.stEvidencePressName = GameFlow.Flow.stPressName;

        if (GameFlow.Flow.EvidenceSearchItem != 0 && GameFlow.Flow.EvidenceSearchItem == int.Parse(strName))
        {
            CameraManagerObj.GetComponent<ColliderActive>().EffectActiveOnOff(strName, false);
        }

        for (int i = 0; i < CsvLoading.Csv.EpisodeEvidenceData.Count; i++)
        {
            if (string.Equals(CsvLoading.Csv.EpisodeEvidenceData[i]["ev_no"].ToString(), strName))
            {
                GameFlow.Flow.canvas_EvidencePopup.SetEvidenceDetail(CsvLoading.Csv.EpisodeEvidenceData[i], bStatic);
                break;
            }
        }


        if (bStatic)
        {
            GameFlow.Flow.bEvidenceThink = true;
            StartCoroutine("EvidenceThinkCheck");
        }
    }

    /// <summary>
    /// The ambient light is darkened once, by one frame's deltaTime on each channel, when its red
    /// byte is above 22, and the coroutine then waits 1000 s. Otherwise the light is kept and the
    /// wait is 0. Afterwards ColliderActive.EventObj is shown and its Take 001 animation restarts
    /// from time 0.
    /// </summary>
    IEnumerator StartEvent()
    {
        float fTime = 1000;
        Color32 color = RenderSettings.ambientLight;
        Color col = RenderSettings.ambientLight;

        if (color.r > 22)
        {                        
            col.r -= UnityEngine.Time.deltaTime;
            col.g -= UnityEngine.Time.deltaTime;
            col.b -= UnityEngine.Time.deltaTime;
            RenderSettings.ambientLight = col;
        }
        else
        {
            RenderSettings.ambientLight = col;
            fTime = 0f;
        }

        yield return new WaitForSeconds(fTime);

        CameraManagerObj.GetComponent<ColliderActive>().EventObj.SetActive(true);
        CameraManagerObj.GetComponent<ColliderActive>().EventObj.GetComponent<Animator>().Play("Take 001", -1, 0f);
    }

    /// <summary>
    /// Records the evidence named by stPressName. For episode 201 it updates the guide arrows by
    /// the number in stName. Evidence 100 also turns on arrow 1 when evidence 1 is not done yet.
    /// Waypoint guide marks follow the same rules as EvidenceThinkCheck, and bEvidenceThink is
    /// raised before EvidenceGetThinkCheck starts.
    /// </summary>
    public void EvidenceGetThink()
    {
        for (int i = 0; i < CsvLoading.Csv.EpisodeEvidenceData.Count; i++)
        {
            if (string.Equals(CsvLoading.Csv.EpisodeEvidenceData[i]["ev_no"].ToString(), GameFlow.Flow.stPressName.Replace("raycast_sign", "")))
            {
                GetEpisodeEvidenceDataAdd(CsvLoading.Csv.EpisodeEvidenceData[i]);
                break;
            }
        }

        if (CsvLoading.Csv.EpisodeData[GameFlow.Flow.nSelect]["ep_id"].ToString() == "201")
        {
            if (GameFlow.Flow.stName.Replace("raycast_sign", "") == "100") {
                GameObject.Find("CameraManager").GetComponent<ArrowGuide>().SetEvidenceCheck(0, true);
                GameObject.Find("CameraManager").GetComponent<ArrowGuide>().SetEvidence(0, false);
                if (!GameObject.Find("CameraManager").GetComponent<ArrowGuide>().EpisodeEvidence[1]) {
                    GameObject.Find("CameraManager").GetComponent<ArrowGuide>().SetEvidence(1, true);
                }
            }
            else if (GameFlow.Flow.stName.Replace("raycast_sign", "") == "101") {
                GameObject.Find("CameraManager").GetComponent<ArrowGuide>().SetEvidenceCheck(1, true);
                GameObject.Find("CameraManager").GetComponent<ArrowGuide>().SetEvidence(1, false);
            }
            else if (GameFlow.Flow.stName.Replace("raycast_sign", "") == "200") {
                GameObject.Find("CameraManager").GetComponent<ArrowGuide>().SetEvidenceCheck(2, true);
                GameObject.Find("CameraManager").GetComponent<ArrowGuide>().SetEvidence(2, false);
            }
            else if (GameFlow.Flow.stName.Replace("raycast_sign", "") == "300") {
                GameObject.Find("CameraManager").GetComponent<ArrowGuide>().SetEvidenceCheck(3, true);
                GameObject.Find("CameraManager").GetComponent<ArrowGuide>().SetEvidence(3, false);
            }

            if (GameObject.Find("CameraManager").GetComponent<ArrowGuide>().EpisodeEvidence[0] && GameObject.Find("CameraManager").GetComponent<ArrowGuide>().EpisodeEvidence[1]) {
                GameObject.Find("CameraManager").GetComponent<ArrowGuide>().SetWayPointCheck(0, true);
            }

            if (GameObject.Find("CameraManager").GetComponent<ArrowGuide>().EpisodeEvidence[2]) {
                GameObject.Find("CameraManager").GetComponent<ArrowGuide>().SetWayPointCheck(1, true);
            }

            if (GameObject.Find("CameraManager").GetComponent<ArrowGuide>().EpisodeEvidence[3]) {
                GameObject.Find("CameraManager").GetComponent<ArrowGuide>().SetWayPointCheck(2, true);
            }
        }

        GameFlow.Flow.bEvidenceThink = true;
        StartCoroutine("EvidenceGetThinkCheck");
    }

    /// <summary>
    /// After 3 s, the held-back sound plays only when both bSound (a movable pickup) and bAdd
    /// (something was actually added) are set. The in-game menu is then shown and the navigation
    /// guidance refreshed.
    /// </summary>
    IEnumerator EvidenceGetThinkCheck()
    {
        yield return new WaitForSeconds(3f);

        if (GameFlow.Flow.bSound && GameFlow.Flow.bAdd)
        {
            if (GameFlow.Flow.AllEvidenceGet == false)
            {
                SoundManager.Audio.SoundPlay(3, "sfx_desc");
            }
            else
            {
                SoundManager.Audio.SoundPlay(3, "sfx_phase_select");
            }
            
        }

        GameFlow.Flow.canvas_InGameMenu.gameObject.SetActive(true);

        if (GameFlow.Flow.AllEvidenceGet == false)
        {
            GameFlow.Flow.gvrMain.Navigation.GetComponent<Navigation>().SetInfo(GameFlow.GetStringTex("guideCollectTit"), string.Format(GameFlow.GetStringTex("guideCollectDesc"), CsvLoading.Csv.GetEpisodeEvidenceData.Count, GameFlow.Flow.num_evidence), string.Empty);
        }
        else
        {
            GameFlow.Flow.gvrMain.Navigation.GetComponent<Navigation>().SetInfo(GameFlow.GetStringTex("guidePointoutTit"), GameFlow.GetStringTex("guidePointoutDesc"), string.Empty);
        }

        // The description is looked up by stEvidencePressName. Clearing it together with bSound
        // and bAdd at the end removes one of Update's in-game input blocks.
        string strName = GameFlow.Flow.stEvidencePressName.Replace("raycast_sign", "");

        if (GameFlow.Flow.EvidenceSearchItem != 0 && GameFlow.Flow.EvidenceSearchItem == int.Parse(strName))
        {
            CameraManagerObj.GetComponent<ColliderActive>().EffectActiveOnOff(strName, false);
        }

        for (int i = 0; i < CsvLoading.Csv.EpisodeEvidenceData.Count; i++)
        {
            if (string.Equals(CsvLoading.Csv.EpisodeEvidenceData[i]["ev_no"].ToString(), strName))
            {
                string info = CsvLoading.Csv.EpisodeEvidenceData[i]["desc"].ToString().Replace("\\n", "\n");
                GameFlow.Flow.gvrMain.Navigation.GetComponent<Navigation>().SetEvidenceThink(info);
                break;
            }
        }
        GameFlow.Flow.bSound = false;
        GameFlow.Flow.bAdd = false;
        GameFlow.Flow.stEvidencePressName = string.Empty;
    }

    /// <summary>
    /// Only waits 2 s and changes nothing.
    /// </summary>
    IEnumerator WayPointActive()
    {
        yield return new WaitForSeconds(2f);
    }

    /// <summary>
    /// Starts the input pause, then maps the waypoint name to GameFlow's WayPoint value, so
    /// waypoint1 becomes One and so on up to waypoint6 becoming Six.
    /// </summary>
    private void WayPointMove()
    {
        GameFlow.Flow.AimCheck = true;
        GameFlow.Flow.startTime = System.DateTime.Now;

        switch (GameFlow.Flow.stName)
        {
            case "waypoint1":
                GameFlow.Flow.SetWayPoint(GameFlow.WayPoint.One);
                break;

            case "waypoint2":
                GameFlow.Flow.SetWayPoint(GameFlow.WayPoint.Two);
                break;

            case "waypoint3":
                GameFlow.Flow.SetWayPoint(GameFlow.WayPoint.Three);
                break;

            case "waypoint4":
                GameFlow.Flow.SetWayPoint(GameFlow.WayPoint.Four);
                break;

            case "waypoint5":
                GameFlow.Flow.SetWayPoint(GameFlow.WayPoint.Five);
                break;

            case "waypoint6":
                GameFlow.Flow.SetWayPoint(GameFlow.WayPoint.Six);
                break;
        }
        // The first move to waypoint2 while tutorial 4 is open shows collection guidance,
        // formatted from the collected count and num_evidence. WayPointCheck then performs the
        // move.
        if(GameFlow.Flow.Tutorial[4] == false && GameFlow.Flow.stName == "waypoint2")
        {
            GameFlow.Flow.gvrMain.Navigation.GetComponent<Navigation>().SetInfo(GameFlow.GetStringTex("guideCollectTit"), string.Format(GameFlow.GetStringTex("guideCollectDesc"), CsvLoading.Csv.GetEpisodeEvidenceData.Count, GameFlow.Flow.num_evidence), string.Empty);
        }
        StartCoroutine("WayPointCheck");
    }

    IEnumerator WayPointCheck()
    {
        // The camera-plane transition plays for 0.5 s before the player is moved.
        GameFlow.Flow.gvrMain.cameraplane.SetActive(true);
        GameFlow.Flow.gvrMain.cameraplane.GetComponent<Animator>().Play("CameraPlanAni", -1);
        yield return new WaitForSeconds(0.5f);

        // Up to ten WayPointObj slots are shown with their colliders on and their way_point_ani
        // child hidden. Null slots are skipped.
        for (int i = 0; i < 10; i++)
        {
            if(CameraManagerObj.GetComponent<ColliderActive>().WayPointObj[i] != null)
            {
                CameraManagerObj.GetComponent<ColliderActive>().WayPointObj[i].SetActive(true);
                CameraManagerObj.GetComponent<ColliderActive>().WayPointObj[i].GetComponent<BoxCollider>().enabled = true;

                if (CameraManagerObj.GetComponent<ColliderActive>().WayPointObj[i].activeSelf)
                {
                    if(CameraManagerObj.GetComponent<ColliderActive>().WayPointObj[i].transform.FindChild("way_point_ani") != null)
                    CameraManagerObj.GetComponent<ColliderActive>().WayPointObj[i].transform.FindChild("way_point_ani").gameObject.SetActive(false);
                }
            }
            
        }

        // The reached waypoint is at index number minus one, so waypoint3 uses WayPointObj[2]. It
        // is hidden with its collider off, and its x and z become the player's new position while
        // the current height is kept.
        Vector3 pos = Vector3.zero;

        switch (GameFlow.Flow.stName)
        {
            case "waypoint1":
                CameraManagerObj.GetComponent<ColliderActive>().WayPointObj[0].SetActive(false);
                CameraManagerObj.GetComponent<ColliderActive>().WayPointObj[0].GetComponent<BoxCollider>().enabled = false;
                pos = CameraManagerObj.GetComponent<ColliderActive>().WayPointObj[0].transform.position;
                break;

            case "waypoint2":
                CameraManagerObj.GetComponent<ColliderActive>().WayPointObj[1].SetActive(false);
                CameraManagerObj.GetComponent<ColliderActive>().WayPointObj[1].GetComponent<BoxCollider>().enabled = false;
                pos = CameraManagerObj.GetComponent<ColliderActive>().WayPointObj[1].transform.position;
                break;

            case "waypoint3":
                CameraManagerObj.GetComponent<ColliderActive>().WayPointObj[2].SetActive(false);
                CameraManagerObj.GetComponent<ColliderActive>().WayPointObj[2].GetComponent<BoxCollider>().enabled = false;
                pos = CameraManagerObj.GetComponent<ColliderActive>().WayPointObj[2].transform.position;
                break;
            case "waypoint4":
                CameraManagerObj.GetComponent<ColliderActive>().WayPointObj[3].SetActive(false);
                CameraManagerObj.GetComponent<ColliderActive>().WayPointObj[3].GetComponent<BoxCollider>().enabled = false;
                pos = CameraManagerObj.GetComponent<ColliderActive>().WayPointObj[3].transform.position;
                break;
            case "waypoint5":
                CameraManagerObj.GetComponent<ColliderActive>().WayPointObj[4].SetActive(false);
                CameraManagerObj.GetComponent<ColliderActive>().WayPointObj[4].GetComponent<BoxCollider>().enabled = false;
                pos = CameraManagerObj.GetComponent<ColliderActive>().WayPointObj[4].transform.position;
                break;
            case "waypoint6":
                CameraManagerObj.GetComponent<ColliderActive>().WayPointObj[5].SetActive(false);
                CameraManagerObj.GetComponent<ColliderActive>().WayPointObj[5].GetComponent<BoxCollider>().enabled = false;
                pos = CameraManagerObj.GetComponent<ColliderActive>().WayPointObj[5].transform.position;
                break;
        }
        GameFlow.Flow.gvrMain.transform.position = new Vector3(pos.x,GameFlow.Flow.gvrMain.transform.position.y,pos.z);
        yield return new WaitForSeconds(0.5f);
        GameFlow.Flow.gvrMain.cameraplane.SetActive(false);
        // The move turned the colliders off (AllActiveOff); arriving turns them back on, as
        // CameraBez_Manager.pathFinish does at the end of a camera path.
        CameraManagerObj.GetComponent<ColliderActive>().AllActiveOn();

        // While tutorial 4 is open, its row-4 dialogue is shown on arrival. The voice plays on
        // channel 4 under the same VoiceSound rule as the other tutorials. gvrMain is looked up
        // through the object named Gvr if it is missing.
        if (GameFlow.Flow.Tutorial[4] == false)
        {
            if (GameFlow.Flow.gvrMain == null)
                GameFlow.Flow.gvrMain = GameObject.Find("Gvr").GetComponent<GvrMain>();

            GameFlow.Flow.gvrMain.Navigation.GetComponent<Navigation>().SetTutorialInfo(CsvLoading.Csv.TutorialData[4]["dialogue"].ToString(), 4);
            if (PlayerPrefs.GetInt("VoiceSound") == 0)
            {
                SoundManager.Audio.SoundOn(4);
                SoundManager.Audio.SoundPlay(4, CsvLoading.Csv.TutorialData[4]["sfx"].ToString());
            }
        }

        // Episode 201 decides which arrows to show on arrival. At waypoint1, once evidence 0 and 1
        // are done, waypoint guide 0 is marked and arrow 2 turned on; otherwise the missing
        // evidence arrows are turned on. At waypoint2, after evidence 2, the arrows for waypoints
        // 0 and 2 are turned on. At waypoint3, evidence arrow 3 shows until that evidence is done;
        // then guide 2 is marked and arrow 0 turned on.
        if (CsvLoading.Csv.EpisodeData[GameFlow.Flow.nSelect]["ep_id"].ToString() == "201")
        {
            switch (GameFlow.Flow.stName)
            {
                case "waypoint1":
                    if (GameObject.Find("CameraManager").GetComponent<ArrowGuide>().EpisodeEvidence[0] && GameObject.Find("CameraManager").GetComponent<ArrowGuide>().EpisodeEvidence[1]) {
                        GameObject.Find("CameraManager").GetComponent<ArrowGuide>().SetWayPointCheck(0, true);
                        if (!GameObject.Find("CameraManager").GetComponent<ArrowGuide>().EpisodeWayPoint[2]) {
                            GameObject.Find("CameraManager").GetComponent<ArrowGuide>().SetWayPoint(2, true);
                        }
                    }
                    else {
                        if (!GameObject.Find("CameraManager").GetComponent<ArrowGuide>().EpisodeEvidence[0]) {
                            GameObject.Find("CameraManager").GetComponent<ArrowGuide>().SetEvidence(0, true);
                        }
                        if (!GameObject.Find("CameraManager").GetComponent<ArrowGuide>().EpisodeEvidence[1]) {
                            GameObject.Find("CameraManager").GetComponent<ArrowGuide>().SetEvidence(1, true);
                        }
                    }
                    break;
                case "waypoint2":
                    if (GameObject.Find("CameraManager").GetComponent<ArrowGuide>().EpisodeEvidence[2])
                    {
                        if (!GameObject.Find("CameraManager").GetComponent<ArrowGuide>().EpisodeWayPoint[0]) {
                            GameObject.Find("CameraManager").GetComponent<ArrowGuide>().SetWayPoint(0, true);
                        }
                        if (!GameObject.Find("CameraManager").GetComponent<ArrowGuide>().EpisodeWayPoint[2]) {
                            GameObject.Find("CameraManager").GetComponent<ArrowGuide>().SetWayPoint(2, true);
                        }
                    }
                    break;
                case "waypoint3":
                    if (!GameObject.Find("CameraManager").GetComponent<ArrowGuide>().EpisodeEvidence[3])
                    {
                        GameObject.Find("CameraManager").GetComponent<ArrowGuide>().SetEvidence(3, true);
                    }
                    else {
                        GameObject.Find("CameraManager").GetComponent<ArrowGuide>().SetWayPointCheck(2, true);
                        if (!GameObject.Find("CameraManager").GetComponent<ArrowGuide>().EpisodeWayPoint[0]) {
                            GameObject.Find("CameraManager").GetComponent<ArrowGuide>().SetWayPoint(0, true);
                        }
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Start hands this component to DontDestroyOnLoad so it outlives scene loads.
    /// </summary>
    private void Start()
    {
        GameObject.DontDestroyOnLoad(this);
    }

    /// <summary>
    /// Ends the input pause once the Seconds component of the time since startTime is above 1,
    /// which means from two whole seconds on: 1.9 s gives 1 and keeps AimCheck, 2.0 s gives 2 and
    /// clears it.
    /// </summary>
    private void TimeCheck()
    {
        if ((System.DateTime.Now - GameFlow.Flow.startTime).Seconds > 1)
        {
            GameFlow.Flow.AimCheck = false;
        }
    }

    /// <summary>
    /// Nothing runs until GameFlow has an aim component (scAim). The ray always comes from
    /// scFwd.Gaze, and each branch either returns early or hands the ray to exactly one handler.
    /// </summary>
    void Update()
    {
        if (GameFlow.Flow.scAim != null)
        {
            Ray ray = GameFlow.Flow.scFwd.Gaze;

            switch (GameFlow.Flow.CurrentGameState)
            {
                case GameFlow.GameFlowState.EpisodeSelect:
                    // During the episode-open tutorial, menu input waits while tutorial text is
                    // showing or narration is running.
                    if (GameFlow.Flow.EpisodeOpenTutorial)
                    {

                        if (GameFlow.Flow.gvrMain.Navigation.GetComponent<Navigation>().Tutorial.text != string.Empty)
                        {
                            return;
                        }

                        if (GameFlow.Flow.gvrMain.Navigation.GetComponent<Navigation>().bNarration == true)
                        {
                            return;
                        }
                    }

                    // Outside that tutorial, narration limits input to Profile. Hitting anything
                    // else, or nothing at all, releases the press and stops.
                    if (GameFlow.Flow.gvrMain.Navigation.GetComponent<Navigation>().bNarration == true)
                    {
                        RaycastHit hit;
                        if(Physics.Raycast(ray, out hit, 100.0f))
                        {
                            if(hit.transform.gameObject.name != "Profile")
                            { 
                                GameFlow.Flow.onReleaseBtn();
                                return;
                            }
                        }
                        else
                        {                          
                            GameFlow.Flow.onReleaseBtn();
                            return;
                        }
                    }

                    if (GameFlow.Flow.AimCheck)
                    {
                        TimeCheck();
                        return;
                    }

                    currentPos = CAMERA_DEFALT;

                    // An active popup takes all input through PopupProc. A hidden popup, or one
                    // never created, lets the menu handler run.
                    if (GameFlow.Flow.canvas_Popup != null)
                    {
                        if (!GameFlow.Flow.canvas_Popup.gameObject.activeSelf)
                            EpisodeSelectProc(ray);
                        else
                            PopupProc(ray);
                    }
                    else
                        EpisodeSelectProc(ray);

                    break;

                case GameFlow.GameFlowState.InGame:




                    // In-game input waits while any of these is set: bEvidenceThink, a pending
                    // stEvidencePressName, evidence text in navigation, narration, or
                    // bTutorialStart. After those comes the input pause.
                    if (GameFlow.Flow.bEvidenceThink)
                    {
                        return;
                    }

                    if (GameFlow.Flow.stEvidencePressName != string.Empty)
                    {
                        return;
                    }

                    if (GameFlow.Flow.gvrMain.Navigation.GetComponent<Navigation>().EvidenceThink.text != string.Empty)
                    {
                        return;
                    }

                    if (GameFlow.Flow.gvrMain.Navigation.GetComponent<Navigation>().bNarration == true)
                    {
                        return;
                    }

                    if (GameFlow.Flow.bTutorialStart == true)
                    {
                        return;
                    }


                    if (GameFlow.Flow.AimCheck)
                    {
                        TimeCheck();
                        return;
                    }

                    if (GameFlow.Flow.canvas_Popup != null)
                    {
                        if (!GameFlow.Flow.canvas_Popup.gameObject.activeSelf)
                            InGameProc(ray);
                        else
                            PopupProc(ray);
                    }
                    else
                        InGameProc(ray);
                    break;
            }

        }

    }

    /// <summary>
    /// After 1 s this shows the dialogue of tutorial nTutorialType if that tutorial is not done
    /// yet, and plays its voice on channel 4 under the VoiceSound rule.
    /// </summary>
    IEnumerator TutorialCheck()
    {
        yield return new WaitForSeconds(1f);

        if (!GameFlow.Flow.Tutorial[nTutorialType])
        {
            GameFlow.Flow.gvrMain.Navigation.GetComponent<Navigation>().SetTutorialInfo(CsvLoading.Csv.TutorialData[nTutorialType]["dialogue"].ToString(), nTutorialType);
            if (PlayerPrefs.GetInt("VoiceSound") == 0)
            {
                SoundManager.Audio.SoundOn(4);
                SoundManager.Audio.SoundPlay(4, CsvLoading.Csv.TutorialData[nTutorialType]["sfx"].ToString());
            }
        }
    }

    /// <summary>
    /// Marks nTutorialType as done, clears its text, stops channel 4 and removes the outline. Type
    /// 5 first clears Tutorial4 and turns off the evidence outline. Type 6 also completes tutorial
    /// 7 in the same way.
    /// </summary>
    public void TutorialClear()
    {

        if(nTutorialType == 5)
        {
            GameFlow.Flow.Tutorial4 = false;
            CameraManagerObj.GetComponent<ColliderActive>().EvidenceOutLine(false);
        }
        GameFlow.Flow.Tutorial[nTutorialType] = true;
        GameFlow.Flow.gvrMain.Navigation.GetComponent<Navigation>().SetTutorialInfo(string.Empty, nTutorialType);
        SoundManager.Audio.SoundOff(4);

        GameFlow.Flow.outlineControl.ReleaseObject();

        if (nTutorialType == 6)
        {
            GameFlow.Flow.Tutorial[7] = true;
            GameFlow.Flow.gvrMain.Navigation.GetComponent<Navigation>().SetTutorialInfo(string.Empty, 7);
            SoundManager.Audio.SoundOff(4);
            GameFlow.Flow.outlineControl.ReleaseObject();
        }

    }

    /// <summary>
    /// Never shown in OutGame. Hiding uses the existing Arrow object, which is created only by an
    /// active call; before that there is nothing to hide.
    /// </summary>
    public void ArrowActive(bool active, GameObject obj = null)
    {
        if (GameFlow.Flow.CurrentGameState == GameFlow.GameFlowState.OutGame)
            return;

        if (!active)
        {
            if (GameFlow.Flow.Arrow != null)
                GameFlow.Flow.Arrow.SetActive(active);
        }
        else
        {
            if (GameFlow.Flow.Arrow == null)
            {
                // The Arrow_s prefab is loaded from Resources, stripped of its clone suffix and
                // cached in GameFlow the first time the arrow is shown.
                GameObject ArrowObj = (GameObject)Instantiate(Resources.Load("Prefabs/Arrow_s", typeof(GameObject)));
                ArrowObj.name = ArrowObj.name.Replace("(Clone)", "");

                GameFlow.Flow.Arrow = ArrowObj;
            }

            GameFlow.Flow.Arrow.SetActive(active);
            // The arrow is placed at obj keeping only obj's yaw, or at PrefabTransform facing
            // AimAngleY when no obj is given.
            if (obj != null)
            {
                GameFlow.Flow.Arrow.transform.position = obj.transform.position;
                GameFlow.Flow.Arrow.transform.localEulerAngles = new Vector3(0, obj.transform.eulerAngles.y, 0);
            }
            else
            {
                GameFlow.Flow.Arrow.transform.position = GameFlow.Flow.PrefabTransform.position;
                GameFlow.Flow.Arrow.transform.localEulerAngles = new Vector3(0, GameFlow.Flow.AimAngleY, 0);
            }

            // In the episode-select state these placements are overridden. With an active eLogin
            // popup the arrow goes to the origin at yaw -30. Otherwise x becomes -1, y and z are
            // kept, and yaw is set to 10.
            if (GameFlow.Flow.CurrentGameState == GameFlow.GameFlowState.EpisodeSelect)
            {
                if (GameFlow.Flow.canvas_Popup != null)
                {
                    if (GameFlow.Flow.canvas_Popup.gameObject.activeSelf && GameFlow.Flow.canvas_Popup.PopupType == Canvas_Popup.OpenPopupType.eLogin)
                    {
                        GameFlow.Flow.Arrow.transform.position = new Vector3(0, 0, 0);
                        GameFlow.Flow.Arrow.transform.localEulerAngles = new Vector3(0, -30f, 0);
                    }
                    else
                    {
                        GameFlow.Flow.Arrow.transform.position = new Vector3(-1, GameFlow.Flow.Arrow.transform.position.y, GameFlow.Flow.Arrow.transform.position.z);
                        GameFlow.Flow.Arrow.transform.localEulerAngles = new Vector3(0, 10f, 0);
                    }
                }
                else
                {
                    GameFlow.Flow.Arrow.transform.position = new Vector3(-1, GameFlow.Flow.Arrow.transform.position.y, GameFlow.Flow.Arrow.transform.position.z);
                    GameFlow.Flow.Arrow.transform.localEulerAngles = new Vector3(0, 10f, 0);
                }
            }

        }


    }

    /// <summary>
    /// Plays sfx_pop and shows an ad through Unity Ads, with HandleShowResult as the result
    /// callback.
    /// </summary>
    public void ShowRewardedAd()
    {
        SoundManager.Audio.SoundPlay(3, "sfx_pop");

        ShowOptions options = new ShowOptions();
        options.resultCallback = HandleShowResult;

        Advertisement.Show("test", options);        
    }

    /// <summary>
    /// On Finished, this stores the time 30 minutes from now as a DateTime string under UID +
    /// "EndAds" and sets CurrentGamePoint to UnityAds. A skipped or failed ad only logs an error
    /// and changes nothing.
    /// </summary>
    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:

                string strCurrentTime = System.DateTime.Now.ToString();
                string strStartATime = System.DateTime.Now.AddMinutes(30).ToString();

                System.DateTime currentTime = System.Convert.ToDateTime(strCurrentTime);
                System.DateTime startATime = System.Convert.ToDateTime(strStartATime);
                System.TimeSpan addTime = startATime - currentTime;

                PlayerPrefs.SetString(GameFlow.Flow.UID + "EndAds", strStartATime);
                

                GameFlow.Flow.CurrentGamePoint = GameFlow.GamePointUse.UnityAds;                
                break;

            case ShowResult.Skipped:

                Debug.LogError("The ad was skipped before reaching the end.");
                break;

            case ShowResult.Failed:

                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }

    /// <summary>
    /// This is the popup version of the press protocol. Only Close, Confirmation and Cancel can be
    /// pressed, animated through canvas_Popup.Ani 0, 1 and 2. Only stPressName is updated here, not
    /// PressTransform or PressObject.
    /// </summary>
    private void PopupProc(Ray ray)
    {
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, 100.0f))
        {
            if (GameFlow.Flow.isSelected)
            {
                GameFlow.Flow.onSelectClueComplete();
                return;
            }

            GameObject obj = hit.transform.gameObject;           
            GameFlow.Flow.stPressName = obj.name;

            bool bSelect = false;
            
            
            if (obj.name.Equals("Close") ||
                obj.name.Equals("Confirmation") ||
                obj.name.Equals("Cancel"))
                bSelect = true;

            if (bSelect)
            {
                if (!GameFlow.Flow.isOnPress)
                {
                    switch (obj.name)
                    {
                        case "Close":
                            GameFlow.Flow.canvas_Popup.Ani[0].Play("e_btn_ani", -1);
                            break;

                        case "Confirmation":
                            GameFlow.Flow.canvas_Popup.Ani[1].Play("e_btn_ani", -1);
                            break;

                        case "Cancel":
                            GameFlow.Flow.canvas_Popup.Ani[2].Play("e_btn_ani", -1);
                            break;
                        default:
                            break;
                    }
                    // pressclue
                    GameFlow.Flow.onPressBtn();
                }
                else
                {
                    // Once the selection completes, the button name is stored and
                    // PopuponSelectClue acts on it together with the popup's type.
                    if (GameFlow.Flow.scAim.getSelect())
                    {
                        GameFlow.Flow.stName = obj.name;
                        PopuponSelectClue();
                    }
                }
            }
            else
            {
                // A hit that is not a popup button animates the current name back if it is one of
                // the three, then releases the press.
                switch (GameFlow.Flow.stPressName)
                {
                    case "Close":
                        GameFlow.Flow.canvas_Popup.Ani[0].Play("e_btn_ani2", -1);
                        break;

                    case "Confirmation":
                        GameFlow.Flow.canvas_Popup.Ani[1].Play("e_btn_ani2", -1);
                        break;

                    case "Cancel":
                        GameFlow.Flow.canvas_Popup.Ani[2].Play("e_btn_ani2", -1);
                        break;
                    default:
                        break;
                }

                // releaseclue 
                GameFlow.Flow.onReleaseBtn();
            }
        }
        else
        {
            // With no hit, the last recorded popup button is animated back and the press released.
            switch (GameFlow.Flow.stPressName)
            {
                case "Close":
                    GameFlow.Flow.canvas_Popup.Ani[0].Play("e_btn_ani2", -1);
                    break;

                case "Confirmation":
                    GameFlow.Flow.canvas_Popup.Ani[1].Play("e_btn_ani2", -1);
                    break;

                case "Cancel":
                    GameFlow.Flow.canvas_Popup.Ani[2].Play("e_btn_ani2", -1);
                    break;
                default:
                    break;
            }

            // releaseclue 
            GameFlow.Flow.onReleaseBtn();
        }
    }

    /// <summary>
    /// Acts on the chosen popup button together with canvas_Popup.PopupType. Close handles types
    /// that need only dismissal or a follow-up. Confirmation runs the accepted action. Cancel
    /// closes the popup and restores the colliders of the canvases that were disabled when it
    /// opened.
    /// </summary>
    private void PopuponSelectClue()
    {
        SoundManager.Audio.SoundPlay(3, "sfx_pop");
        GameFlow.Flow.isSelected = true;
        GameFlow.Flow.scAim.onRelease();


        string strPopupMsg = string.Empty;
        string strOKBtn = string.Empty;
        string strCancelBtn = string.Empty;

        switch (GameFlow.Flow.stName)
        {
            case "Close":
                switch (GameFlow.Flow.canvas_Popup.PopupType)
                {
                    case Canvas_Popup.OpenPopupType.Close:
                        // A plain Close popup also re-enables the colliders of the episode list
                        // when the list is showing.
                        GameFlow.Flow.canvas_Popup.ClickClose();
                        if(GameFlow.Flow.canvas_EpisodeSelect != null)
                        {
                            if (GameFlow.Flow.canvas_EpisodeSelect.gameObject.activeSelf)
                            {
                                GameFlow.Flow.canvas_EpisodeSelect.SetBoxCollider(true);
                            }
                        }
                        break;

                    case Canvas_Popup.OpenPopupType.EvidenceSearch:
                        GameFlow.Flow.canvas_Popup.ClickClose();
                        break;

                    case Canvas_Popup.OpenPopupType.RePointOut:
                        GameFlow.Flow.canvas_Popup.ClickClose();
                        break;

                    case Canvas_Popup.OpenPopupType.ShortPoint:
                        GameFlow.Flow.canvas_Popup.ClickClose();
                        break;

                    case Canvas_Popup.OpenPopupType.Court:
                        // During the episode-open tutorial, CourtOpenTutorial is raised before
                        // CourtMove leaves for Intro.
                        if (GameFlow.Flow.EpisodeOpenTutorial)
                        {
                            GameFlow.Flow.CourtOpenTutorial = true;
                        }
                        StartCoroutine("CourtMove");
                        break;

                    case Canvas_Popup.OpenPopupType.FirstEpisodeComplete:

                        // FirstEpisodeComplete runs the full episode reset and loads Office1.
                        GameFlow.Flow.AllEvidenceGet = false;
                        GameFlow.Flow.AllEvidenceGetOffice = false;
                        GameFlow.Flow.CallCheck = false;
                        CsvLoading.Csv.GetEpisodeEvidenceData.Clear();
                        CsvLoading.Csv.EpisodeEvidenceData.Clear();
                        GameFlow.Flow.TrueEvidences = 0;
                        GameFlow.Flow.TrueSuggestEvidences = 0;
                        GameFlow.Flow.CurrentTrueSuggestEvidence = false;
                        GameFlow.Flow.EvidenceSearchItemUsed = false;
                        GameFlow.Flow.EvidenceSearchItem = 0;
                        GameFlow.Flow.bGameEnd = true;

                        SoundManager.Audio.SoundPause(3);
                        SoundManager.Audio.SoundPause(4);
                        GameFlow.Flow.InGameStep = 0;
                        GameFlow.Flow.SetGameState(GameFlow.GameFlowState.EpisodeSelect);
                        GameFlow.Flow.SetInGameState(InGameState.Base);
                        SceneManager.LoadSceneAsync("Office1");
                        break;
                        
                    case Canvas_Popup.OpenPopupType.eLogin:
                        // eLogin starts the GPGSManager login, hides the popup, plays sfx_pop,
                        // re-enables the four EpisodeSelectScene colliders and hides the guide
                        // arrow.
                        GPGSManager.Instance.LoginGPGS();
                        GameFlow.Flow.canvas_Popup.gameObject.SetActive(false);
                        SoundManager.Audio.SoundPlay(3, "sfx_pop");
                        GameObject.Find("EpisodeSelectSceneObj").GetComponent<EpisodeSelectScene>().colliderObj[0].enabled = true;
                        GameObject.Find("EpisodeSelectSceneObj").GetComponent<EpisodeSelectScene>().colliderObj[1].enabled = true;
                        GameObject.Find("EpisodeSelectSceneObj").GetComponent<EpisodeSelectScene>().colliderObj[2].enabled = true;
                        GameObject.Find("EpisodeSelectSceneObj").GetComponent<EpisodeSelectScene>().colliderObj[3].enabled = true;

                        GameFlow.Flow.AimManager.ArrowActive(false);
                        break;
                }

                break;

            case "Confirmation":
                switch (GameFlow.Flow.canvas_Popup.PopupType)
                {
                    case Canvas_Popup.OpenPopupType.Possible:
                    case Canvas_Popup.OpenPopupType.Complete:
                        // Possible and Complete start the episode. Local data is saved when
                        // bLocalData is set, SetEpisodeResult(3) runs, the canvases are hidden,
                        // bEpisodeLoading is raised and bgm_ingame plays on channel 1.
                        if(GameFlow.Flow.canvas_EpisodeInfo != null)
                        {
                            if (GameFlow.Flow.bLocalData) { LocalData.Instance.EpisodeSelect(); }
                            GameFlow.Flow.SetEpisodeResult(3);

                            GameFlow.Flow.canvas_EpisodeInfo.gameObject.SetActive(false);
                            GameFlow.Flow.canvas_Popup.gameObject.SetActive(false);
                            GameFlow.Flow.canvas_Button.gameObject.SetActive(false);

                            GameFlow.Flow.bEpisodeLoading = true;
                            int nKey = GameFlow.Flow.nSelect;

                            SoundManager.Audio.SoundPlay(1, "bgm_ingame", true);

                            // The scene name is built from the episode's no column, so a no of 2
                            // gives Episode002.
                            string strSceneName = "Episode00" + CsvLoading.Csv.EpisodeData[EpisodeSelect]["no"].ToString();

                            // The first episode (index 0) re-arms tutorials 3 to 7. Any other
                            // episode marks them as done.
                            if (EpisodeSelect == 0)
                            {
                                for (int i = 3; i < 8; i++)
                                {
                                    GameFlow.Flow.Tutorial[i] = false;
                                }
                            }
                            else
                            {
                                for (int i = 3; i < 8; i++)
                                {
                                    GameFlow.Flow.Tutorial[i] = true;
                                }
                            }

                            // Head tracking is turned off while the scene loads. The loading
                            // canvas is fetched once at 4×4×1 and shown at sibling 11.
                            SceneManager.LoadSceneAsync(strSceneName);
                            GameFlow.Flow.gvrMain.GetComponent<ForwardDirection>().head.GetComponent<GvrHead>().trackRotation = false;

                            if (GameFlow.Flow.canvas_Loading == null)
                            {
                                GameObject LoadingObj = GameObject.Find("Canvas").GetComponent<CanvasBase>().canvas_Loading.gameObject;
                                LoadingObj.transform.localScale = new Vector3(4, 4, 1f);
                                LoadingObj.name = LoadingObj.name.Replace("(Clone)", "");
                                GameFlow.Flow.canvas_Loading = LoadingObj.GetComponent<Canvas_Loading>();
                            }
                            GameFlow.Flow.canvas_Loading.gameObject.SetActive(true);
                            GameFlow.Flow.canvas_Loading.GetComponent<RectTransform>().SetSiblingIndex(11);
                        }


                        break;

                    case Canvas_Popup.OpenPopupType.ReinvestigatioNeed:
                        // Re-investigation and verification act on the card of the chosen episode,
                        // modulo 3.
                        GameFlow.Flow.canvas_EpisodeSelect.episode[this.EpisodeSelect % 3].EpisodeReStart();
                        break;

                    case Canvas_Popup.OpenPopupType.VerifictionNeed:
                        GameFlow.Flow.canvas_EpisodeSelect.episode[this.EpisodeSelect % 3].EpisodeOpen();
                        break;
                        
                    case Canvas_Popup.OpenPopupType.Court:
                        StartCoroutine("CourtMove");
                        break;

                    case Canvas_Popup.OpenPopupType.EpisodeSelect:
                    case Canvas_Popup.OpenPopupType.EpisodeSelectMove:
                        // Returning to episode select runs the full reset, records NowPlayEpisode
                        // from nSelect and loads Office1.
                        GameFlow.Flow.AllEvidenceGet = false;
                        GameFlow.Flow.AllEvidenceGetOffice = false;
                        GameFlow.Flow.CallCheck = false;
                        CsvLoading.Csv.GetEpisodeEvidenceData.Clear();
                        CsvLoading.Csv.EpisodeEvidenceData.Clear();
                        GameFlow.Flow.TrueEvidences = 0;
                        GameFlow.Flow.TrueSuggestEvidences = 0;
                        GameFlow.Flow.CurrentTrueSuggestEvidence = false;
                        GameFlow.Flow.EvidenceSearchItemUsed = false;
                        GameFlow.Flow.EvidenceSearchItem = 0;
                        GameFlow.Flow.bGameEnd = true;

                        SoundManager.Audio.SoundPause(3);
                        SoundManager.Audio.SoundPause(4);
                        GameFlow.Flow.InGameStep = 0;
                        GameFlow.Flow.NowPlayEpisode = GameFlow.Flow.nSelect;
                        GameFlow.Flow.SetGameState(GameFlow.GameFlowState.EpisodeSelect);
                        GameFlow.Flow.SetInGameState(InGameState.Base);                        
                        SceneManager.LoadSceneAsync("Office1");


                        break;

                    case Canvas_Popup.OpenPopupType.MainLobby:

                        // Confirming the MainLobby popup goes back to the logo screen. The logo
                        // plane is shown, and the popup, both episode canvases, the button canvas
                        // and the home button are hidden.
                        GameFlow.Flow.gvrMain.logostartplane.SetActive(true);

                        GameFlow.Flow.canvas_Popup.gameObject.SetActive(false);
                        
                        if (GameFlow.Flow.canvas_EpisodeSelect != null)
                        {
                            GameFlow.Flow.canvas_EpisodeSelect.gameObject.SetActive(false);
                        }
                        if (GameFlow.Flow.canvas_EpisodeInfo != null)
                        {
                            GameFlow.Flow.canvas_EpisodeInfo.gameObject.SetActive(false);
                        }
                        if (GameFlow.Flow.canvas_Button != null)
                        {
                            GameFlow.Flow.canvas_Button.gameObject.SetActive(false);
                        }

                        if (GameFlow.Flow.canvas_HomeBtn != null)
                        {
                            GameFlow.Flow.canvas_HomeBtn.gameObject.SetActive(false);
                        }
                        

                        // The logo canvas is fetched once at 1.5×1.5×1 and shown, and any outline
                        // and the guide arrow are removed.
                        if (GameFlow.Flow.canvas_logostart == null)
                        {
                            GameObject CLogoStart = GameObject.Find("Canvas").GetComponent<CanvasBase>().canvas_logostart.gameObject;                            
                            CLogoStart.transform.localScale = new Vector3(1.5f, 1.5f, 1);
                            CLogoStart.name = CLogoStart.name.Replace("(Clone)", "");
                            GameFlow.Flow.canvas_logostart = CLogoStart.GetComponent<Canvas_LogoStart>();                            
                        }
                        GameFlow.Flow.canvas_logostart.gameObject.SetActive(true);

                        if (GameFlow.Flow.outlineControl != null)
                        {
                            GameFlow.Flow.outlineControl.ReleaseObject();
                        }

                        GameFlow.Flow.AimManager.ArrowActive(false);

                        break;

                    case Canvas_Popup.OpenPopupType.PointOut:
                        GameFlow.Flow.canvas_Popup.ClickClose();
                                                
                        // The accused person's index is read from Canvas_EpisodeInfo.nSelectNum
                        // before the info canvas is hidden.
                        int nSelectNum = GameFlow.Flow.canvas_EpisodeInfo.GetComponent<Canvas_EpisodeInfo>().nSelectNum;
                        GameFlow.Flow.canvas_EpisodeInfo.gameObject.SetActive(false);

                        // The episode's people are collected once, when the list is empty, by
                        // matching each person's ep_id with the episode's ep_id.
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

                        // The arrest canvas is fetched once at 2.5×2.5×1, placed facing AimAngleY
                        // and drawn at sibling 4. It is switched off and on again so it goes
                        // through disable and enable. Success means the chosen person's per_name
                        // equals the episode's criminal.
                        if(GameFlow.Flow.canvas_Arrest == null)
                        {
                            GameObject ArrestObj = GameObject.Find("Canvas").GetComponent<CanvasBase>().canvas_Arrest.gameObject;
                            ArrestObj.transform.localScale = new Vector3(2.5f, 2.5f, 1);
                            ArrestObj.name = ArrestObj.name.Replace("(Clone)", "");
                            GameFlow.Flow.canvas_Arrest = ArrestObj.GetComponent<Canvas_Arrest>();
                        }

                        GameFlow.Flow.canvas_Arrest.transform.position = GameFlow.Flow.PrefabTransform.position;
                        GameFlow.Flow.canvas_Arrest.transform.localEulerAngles = new Vector3(0, GameFlow.Flow.AimAngleY, 0);

                        GameFlow.Flow.canvas_Arrest.GetComponent<RectTransform>().SetSiblingIndex(4);

                        GameFlow.Flow.canvas_Arrest.gameObject.SetActive(false);
                        GameFlow.Flow.canvas_Button.gameObject.SetActive(false);
                        GameFlow.Flow.canvas_Arrest.gameObject.SetActive(true);
                        if (CsvLoading.Csv.EpisodePersonData[nSelectNum]["per_name"].ToString() == CsvLoading.Csv.EpisodeData[GameFlow.Flow.nSelect]["criminal"].ToString())
                        {
                            GameFlow.Flow.canvas_Arrest.ArrestSuccess(true);
                        }
                        else
                        {
                            GameFlow.Flow.canvas_Arrest.ArrestSuccess(false);
                        }                        
                        GameFlow.Flow.gvrMain.Navigation.GetComponent<Navigation>().SetInfo(string.Empty, string.Empty, string.Empty);                        
                        break;

                    case Canvas_Popup.OpenPopupType.EvidenceSearch:
                        // The paid search costs 50 points, so 120 becomes 70. Every ev_no not yet
                        // collected goes into notIn. Random.Range on ints excludes its upper
                        // bound, so with ["101", "300"] it returns index 0 or 1. The chosen number
                        // becomes EvidenceSearchItem, whose effect is switched off once that
                        // evidence is picked.
                        if (GameFlow.Flow.GamePoint >= 50)
                        {
                            GameFlow.Flow.EvidenceSearchItemUsed = true;
                            GameFlow.Flow.GamePoint -= 50;
                            GameFlow.Flow.canvas_Popup.ClickClose();

                            List<string> notIn = new List<string>();
                            for (int i = 0; i < CsvLoading.Csv.EpisodeEvidenceData.Count; i++)
                            {
                                bool bGet = false;

                                for (int j = 0; j < CsvLoading.Csv.GetEpisodeEvidenceData.Count; j++)
                                {
                                    if (string.Equals(CsvLoading.Csv.EpisodeEvidenceData[i]["ev_no"].ToString(), CsvLoading.Csv.GetEpisodeEvidenceData[j]["ev_no"].ToString()))
                                    {
                                        bGet = true;   
                                    }
                                }


                                if(!bGet)
                                {
                                    notIn.Add(CsvLoading.Csv.EpisodeEvidenceData[i]["ev_no"].ToString());
                                }
                            }

                            int ran = Random.Range(0, notIn.Count);
                            int number = int.Parse(notIn[ran]);
                            GameFlow.Flow.EvidenceSearchItem = number;

                        }
                        else
                        {
                            // With fewer than 50 points, the popup is closed and reopened as a
                            // one-button notice that more points are needed.
                            GameFlow.Flow.canvas_Popup.ClickClose();

                            strPopupMsg = GameFlow.GetStringTex("msgNeedPoint");                  
                            strOKBtn = GameFlow.GetStringTex("btnOk");
                            if (GameFlow.Flow.canvas_Popup == null)
                            {
                                GameObject CPopUpObj = GameObject.Find("Canvas").GetComponent<CanvasBase>().canvas_Popup.gameObject;                                
                                CPopUpObj.transform.localScale = new Vector3(3, 3, 1);
                                CPopUpObj.name = CPopUpObj.name.Replace("(Clone)", "");
                                GameFlow.Flow.canvas_Popup = CPopUpObj.GetComponent<Canvas_Popup>();
                                GameFlow.Flow.canvas_Popup.gameObject.SetActive(true);
                                GameFlow.Flow.canvas_Popup.SetPopup(0, 0, strOKBtn, strPopupMsg, string.Empty, string.Empty, string.Empty, Canvas_Popup.OpenPopupType.Normal);
                            }
                            else
                            {
                                GameFlow.Flow.canvas_Popup.gameObject.SetActive(true);
                                GameFlow.Flow.canvas_Popup.SetPopup(0, 0, strOKBtn, strPopupMsg, string.Empty, string.Empty, string.Empty, Canvas_Popup.OpenPopupType.EvidenceSearch);
                            }
                        }

                        break;

                    case Canvas_Popup.OpenPopupType.RePointOut:
                    case Canvas_Popup.OpenPopupType.EvidenceRePointOut:
                        // Confirming a re-point-out calls the server's Suspect only when local
                        // data is not in use.
                        if (!GameFlow.Flow.bLocalData)
                        {
                            TheLostServer.Instance.Suspect();
                        }
                        break;

                    case Canvas_Popup.OpenPopupType.ArrestFailEpisodeSelect:
                        // Giving up after a failed arrest runs the full reset, also clears bMove,
                        // and loads Office1.
                        GameFlow.Flow.AllEvidenceGet = false;
                        GameFlow.Flow.AllEvidenceGetOffice = false;
                        GameFlow.Flow.CallCheck = false;
                        CsvLoading.Csv.GetEpisodeEvidenceData.Clear();
                        CsvLoading.Csv.EpisodeEvidenceData.Clear();
                        GameFlow.Flow.TrueEvidences = 0;
                        GameFlow.Flow.TrueSuggestEvidences = 0;
                        GameFlow.Flow.CurrentTrueSuggestEvidence = false;
                        GameFlow.Flow.EvidenceSearchItemUsed = false;
                        GameFlow.Flow.EvidenceSearchItem = 0;
                        GameFlow.Flow.bGameEnd = true;

                        SoundManager.Audio.SoundPause(3);
                        SoundManager.Audio.SoundPause(4);
                        GameFlow.Flow.InGameStep = 0;
                        GameFlow.Flow.bMove = false;
                        GameFlow.Flow.SetGameState(GameFlow.GameFlowState.EpisodeSelect);
                        GameFlow.Flow.SetInGameState(InGameState.Base);
                        SceneManager.LoadSceneAsync("Office1");
                        break;

                    case Canvas_Popup.OpenPopupType.Exit:
                        // Confirming the Exit popup quits the application.
                        Application.Quit();
                        break;
                }
                break;

            case "Cancel":
                switch (GameFlow.Flow.canvas_Popup.PopupType)
                {
                    case Canvas_Popup.OpenPopupType.Possible:
                    case Canvas_Popup.OpenPopupType.Complete:
                    case Canvas_Popup.OpenPopupType.ReinvestigatioNeed:
                    case Canvas_Popup.OpenPopupType.VerifictionNeed:
                        // Cancel restores the colliders that were turned off when the popup
                        // opened. Verification and re-investigation give them back to the episode
                        // list, Possible gives them back to the info canvas, and Complete restores
                        // none.
                        GameFlow.Flow.canvas_Popup.ClickClose();
                        if (GameFlow.Flow.canvas_Popup.PopupType == Canvas_Popup.OpenPopupType.VerifictionNeed || GameFlow.Flow.canvas_Popup.PopupType == Canvas_Popup.OpenPopupType.ReinvestigatioNeed)
                        {
                            GameFlow.Flow.canvas_EpisodeSelect.SetBoxCollider(true);
                        }
                        else if (GameFlow.Flow.canvas_Popup.PopupType == Canvas_Popup.OpenPopupType.Possible)
                        {
                            GameFlow.Flow.canvas_EpisodeInfo.SetBoxCollider(true);
                        }
                                break;

                    case Canvas_Popup.OpenPopupType.Court:
                        // Cancelling Court re-enables the list's colliders when the list is
                        // showing.
                        if (GameFlow.Flow.canvas_EpisodeSelect.gameObject.activeSelf)
                        {
                            GameFlow.Flow.canvas_EpisodeSelect.SetBoxCollider(true);
                        }
                        
                        GameFlow.Flow.canvas_Popup.ClickClose();
                        break;

                    case Canvas_Popup.OpenPopupType.EpisodeSelect:
                        GameFlow.Flow.canvas_Popup.ClickClose();
                        break;

                    case Canvas_Popup.OpenPopupType.MainLobby:

                        // Cancelling MainLobby in the episode-select state restores the colliders
                        // of whichever episode canvas is showing. In game it only closes the
                        // popup.
                        if (GameFlow.Flow.CurrentGameState == GameFlow.GameFlowState.EpisodeSelect)
                        {
                            GameFlow.Flow.canvas_Popup.ClickClose();

                            if (GameFlow.Flow.canvas_EpisodeSelect != null)
                            {
                                if (GameFlow.Flow.canvas_EpisodeSelect.gameObject.activeSelf)
                                {
                                    GameFlow.Flow.canvas_EpisodeSelect.SetBoxCollider(true);
                                }                                
                            }
                            if(GameFlow.Flow.canvas_EpisodeInfo != null)
                            {
                                if(GameFlow.Flow.canvas_EpisodeInfo.gameObject.activeSelf)
                                    GameFlow.Flow.canvas_EpisodeInfo.SetBoxCollider(true);
                            }
                            
                        }
                        else if(GameFlow.Flow.CurrentGameState == GameFlow.GameFlowState.InGame)
                        {
                            GameFlow.Flow.canvas_Popup.ClickClose();
                        }


                        break;

                    case Canvas_Popup.OpenPopupType.PointOut:
                        // Cancelling a point-out keeps the player in the PointOut state.
                        GameFlow.Flow.SetInGameState(InGameState.PointOut);
                        GameFlow.Flow.canvas_Popup.ClickClose();
                        break;

                    case Canvas_Popup.OpenPopupType.EvidenceSearch:
                        // Cancelling a paid search keeps the player in the in-game menu.
                        GameFlow.Flow.SetInGameState(InGameState.EvidenceSearch);
                        GameFlow.Flow.canvas_Popup.ClickClose();
                        break;

                    case Canvas_Popup.OpenPopupType.RePointOut:
                        GameFlow.Flow.canvas_Popup.ClickClose();
                        break;

                    case Canvas_Popup.OpenPopupType.EvidenceRePointOut:
                    case Canvas_Popup.OpenPopupType.ArrestFailEpisodeSelect:
                    case Canvas_Popup.OpenPopupType.EpisodeSelectMove:
                    case Canvas_Popup.OpenPopupType.Exit:
                        GameFlow.Flow.canvas_Popup.ClickClose();
                        break;
                }
                break;              

            default:
                break;
        }

        // releaseclue
        GameFlow.Flow.onReleaseBtn();

        // 조작 딜레이
        GameFlow.Flow.AimCheck = true;
        GameFlow.Flow.startTime = System.DateTime.Now;
    }

    /// <summary>
    /// End-of-episode reset. Collected and loaded evidence are cleared, counters and the search
    /// item are zeroed, bGameEnd is set and channels 3 and 4 are paused, all before Office1 loads.
    /// The same block appears in every exit path; EpisodeEnd and the epilogue's end call this one.
    /// </summary>
    public void EpisodeEndToOffice()
    {
        GameFlow.Flow.AllEvidenceGet = false;
        GameFlow.Flow.AllEvidenceGetOffice = false;
        GameFlow.Flow.CallCheck = false;
        CsvLoading.Csv.GetEpisodeEvidenceData.Clear();
        CsvLoading.Csv.EpisodeEvidenceData.Clear();
        GameFlow.Flow.TrueEvidences = 0;
        GameFlow.Flow.TrueSuggestEvidences = 0;
        GameFlow.Flow.CurrentTrueSuggestEvidence = false;
        GameFlow.Flow.EvidenceSearchItemUsed = false;
        GameFlow.Flow.EvidenceSearchItem = 0;
        GameFlow.Flow.bGameEnd = true;

        SoundManager.Audio.SoundPause(3);
        SoundManager.Audio.SoundPause(4);
        GameFlow.Flow.InGameStep = 0;
        // Both state setters run before the asynchronous load starts, so from the next frame
        // Update takes the episode-select branch.
        GameFlow.Flow.SetGameState(GameFlow.GameFlowState.EpisodeSelect);
        GameFlow.Flow.SetInGameState(InGameState.Base);

        SceneManager.LoadSceneAsync("Office1");
    }

    /// <summary>
    /// Only makes sure CameraManagerObj is resolved, and changes nothing else.
    /// </summary>
    public void DoorMove()
    {
        if (CameraManagerObj == null)
            CameraManagerObj = GameObject.Find("CameraManager");


    }
    /// <summary>
    /// Hides any popup and shows the loading canvas, fetched once at 4×4×1, with its background
    /// sprite off. bMove is cleared and head tracking stopped, then EpisodeMove loads the episode
    /// scene a second later.
    /// </summary>
    public void EpisodeSelect_Move()
    {
        if (GameFlow.Flow.canvas_Popup != null)
        {
            GameFlow.Flow.canvas_Popup.gameObject.SetActive(false);
        }

        if (GameFlow.Flow.canvas_Loading == null)
        {
            GameObject LoadingObj = GameObject.Find("Canvas").GetComponent<CanvasBase>().canvas_Loading.gameObject;
            LoadingObj.transform.localScale = new Vector3(4, 4, 1f);
            LoadingObj.name = LoadingObj.name.Replace("(Clone)", "");
            GameFlow.Flow.canvas_Loading = LoadingObj.GetComponent<Canvas_Loading>();
        }
        GameFlow.Flow.canvas_Loading.gameObject.SetActive(true);
        GameFlow.Flow.canvas_Loading.BGSprite.enabled = false;
        GameFlow.Flow.bMove = false;
        GameFlow.Flow.scFwd.head.trackRotation = false;
        StartCoroutine("EpisodeMove");
    }

    /// <summary>
    /// After 1 s, nSelect takes EpisodeSelect, the in-game state returns to Base and
    /// AssetBundleLoad is raised before EpisodeScene loads.
    /// </summary>
    IEnumerator EpisodeMove()
    {
        yield return new WaitForSeconds(1f);

        GameFlow.Flow.nSelect = EpisodeSelect;
        GameFlow.Flow.scFwd.head.trackRotation = false;
        GameFlow.Flow.SetInGameState(InGameState.Base);        
        GameFlow.Flow.AssetBundleLoad = true; // 에피소드 씬을 위한 에셋 번들 로딩!
        SceneManager.LoadSceneAsync("EpisodeScene");
    }

    /// <summary>
    /// Hides the popup and the list, stops head tracking and shows the loading canvas with its
    /// loadingHmdObj at sibling 11. After 1 s it resets InGameStep, raises ChargeGamePoint,
    /// switches to OutGame, clears bOffice and loads Intro.
    /// </summary>
    IEnumerator CourtMove()
    {
        GameFlow.Flow.canvas_Popup.gameObject.SetActive(false);
        GameFlow.Flow.canvas_EpisodeSelect.gameObject.SetActive(false);
        GameFlow.Flow.gvrMain.GetComponent<ForwardDirection>().head.GetComponent<GvrHead>().trackRotation = false;

        if (GameFlow.Flow.canvas_Loading == null)
        {
            GameObject LoadingObj = GameObject.Find("Canvas").GetComponent<CanvasBase>().canvas_Loading.gameObject;
            LoadingObj.transform.localScale = new Vector3(4, 4, 1);
            LoadingObj.name = LoadingObj.name.Replace("(Clone)", "");
            GameFlow.Flow.canvas_Loading = LoadingObj.GetComponent<Canvas_Loading>();
        }
        GameFlow.Flow.canvas_Loading.gameObject.SetActive(true);
        GameFlow.Flow.canvas_Loading.loadingHmdObj.SetActive(true);
        GameFlow.Flow.canvas_Loading.GetComponent<RectTransform>().SetSiblingIndex(11);

        yield return new WaitForSeconds(1f);

        GameFlow.Flow.InGameStep = 0;
        GameFlow.Flow.ChargeGamePoint = true;
        GameFlow.Flow.SetGameState(GameFlow.GameFlowState.OutGame);
        GameFlow.Flow.bOffice = false;
        SceneManager.LoadSceneAsync("Intro");
    }

    /// <summary>
    /// Hides the popup and episode canvases, stops head tracking and shows the loading canvas.
    /// </summary>
    IEnumerator MainLobbyMove()
    {
        GameFlow.Flow.canvas_Popup.gameObject.SetActive(false);

        if (GameFlow.Flow.canvas_EpisodeSelect != null)
        {
            GameFlow.Flow.canvas_EpisodeSelect.gameObject.SetActive(false);
        }
        if (GameFlow.Flow.canvas_EpisodeInfo != null)
        {
            GameFlow.Flow.canvas_EpisodeInfo.gameObject.SetActive(false);
        }

        GameFlow.Flow.gvrMain.GetComponent<ForwardDirection>().head.GetComponent<GvrHead>().trackRotation = false;
        

        if (GameFlow.Flow.canvas_Loading == null)
        {
            GameObject LoadingObj = GameObject.Find("Canvas").GetComponent<CanvasBase>().canvas_Loading.gameObject;
            LoadingObj.transform.localScale = new Vector3(4, 4, 1);
            LoadingObj.name = LoadingObj.name.Replace("(Clone)", "");
            GameFlow.Flow.canvas_Loading = LoadingObj.GetComponent<Canvas_Loading>();
        }
        GameFlow.Flow.canvas_Loading.gameObject.SetActive(true);
        GameFlow.Flow.canvas_Loading.loadingHmdObj.SetActive(true);
        GameFlow.Flow.canvas_Loading.GetComponent<RectTransform>().SetSiblingIndex(11);

        // After 1 s the full episode reset runs, bMove is cleared and the state becomes OutGame.
        // The list's colliders are re-enabled and bOffice is cleared before Intro loads.
        yield return new WaitForSeconds(1f);

        GameFlow.Flow.AllEvidenceGet = false;
        GameFlow.Flow.AllEvidenceGetOffice = false;
        GameFlow.Flow.CallCheck = false;
        CsvLoading.Csv.GetEpisodeEvidenceData.Clear();
        CsvLoading.Csv.EpisodeEvidenceData.Clear();
        GameFlow.Flow.TrueEvidences = 0;
        GameFlow.Flow.TrueSuggestEvidences = 0;
        GameFlow.Flow.CurrentTrueSuggestEvidence = false;
        GameFlow.Flow.EvidenceSearchItemUsed = false;
        GameFlow.Flow.EvidenceSearchItem = 0;
        GameFlow.Flow.bGameEnd = true;
                
        SoundManager.Audio.SoundPause(3);
        SoundManager.Audio.SoundPause(4);
        GameFlow.Flow.InGameStep = 0;
        GameFlow.Flow.bMove = false;
        GameFlow.Flow.SetGameState(GameFlow.GameFlowState.OutGame);
        GameFlow.Flow.SetInGameState(InGameState.Base);
        
        if(GameFlow.Flow.canvas_EpisodeSelect != null)
        {
            GameFlow.Flow.canvas_EpisodeSelect.SetBoxCollider(true);
        }

        GameFlow.Flow.bOffice = false;
        SceneManager.LoadSceneAsync("Intro");
    }



    
}
