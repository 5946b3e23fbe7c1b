/*
 * Drives the title menu. At start it shows the localized version and button labels, and it picks
 * one of two button groups depending on whether a login is already recorded. Handlers that open
 * another panel fetch it lazily from the CanvasBase on the object named Canvas, cache the
 * reference and then activate it. Clicking the character shows an angry message for sixteen
 * seconds, then restores a prompt that depends on which buttons are visible.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using GooglePlayGames.BasicApi;
using GooglePlayGames;
using GooglePlayGames.BasicApi.Multiplayer;

public class Canvas_Login : MonoBehaviour
{
    public Canvas_Court canvas_Court;
    public Canvas_Option canvas_Option;
    public Canvas_Popup canvas_Popup;
    public Canvas_Guide canvas_Guide;    
        
    public GameObject ParentObj;
    public Animator Ani;

    public GameObject ChaObj;
    public Text ChaObjtext;
    public Animator ChaObjAni;
    public bool bChaObjClick;

    public GameObject OptionBtn;
    public GameObject LoginBtn;
    public Text VerText;
    /// <summary>
    /// Start indexes TextLabel and Mode directly, so they need four and two assigned entries.
    /// </summary>
    public Text[] TextLabel = new Text[4];
    public GameObject[] Mode = new GameObject[2];    
    void Start()
    {
        VerText.text = string.Format(GameFlow.GetStringTex("Version"), GameFlow.Flow.gameversionLogin);
        // Mode[0] is shown before login; ClickLogin and a recorded login both swap to Mode[1].
        Mode[0].SetActive(true);
        Mode[1].SetActive(false);

        TextLabel[0].text = GameFlow.GetStringTex("btnLogin");
        TextLabel[1].text = GameFlow.GetStringTex("btnInvestigation");
        TextLabel[2].text = GameFlow.GetStringTex("btnShop");
        TextLabel[3].text = GameFlow.GetStringTex("btnExit");

        // 자동로그인
        if(GameFlow.Flow.bLogin)
        {
            Mode[0].SetActive(false);
            Mode[1].SetActive(true);
        }
    }

    #region 터치
    public void ClickLogin()
    {
        SoundManager.Audio.SoundPlay(3, "sfx_pop");

        Mode[0].SetActive(false);
        Mode[1].SetActive(true);
        GPGSManager.Instance.bAutoLogin = true;

        GameFlow.Flow.canvas_Login.ChaObj.SetActive(true);

        // Clearing the stored id and the login flags resets any earlier session before the
        // user-agreements panel opens. ClickOption reads this id and does nothing while it is
        // empty.
        PlayerPrefs.SetString("id", string.Empty);
        
        GameFlow.Flow.bGoogleLogin = false;
        GameFlow.Flow.bSetCheck = false;
        GameFlow.Flow.bGoogleLoginCheck = false;
        GameFlow.Flow.EpisodeType.Clear();

        GameFlow.Flow.canvas_Login.bChaObjClick = false;

        // The first call takes the panel from CanvasBase, resets its scale, strips "(Clone)" from
        // its name and caches it on GameFlow, so later calls skip the search.
        if (GameFlow.Flow.canvas_UserAgreements == null)
        {
            GameObject go = GameObject.Find("Canvas").GetComponent<CanvasBase>().canvas_UserAgreements.gameObject;
            go.transform.localScale = Vector3.one;
            go.name = go.name.Replace("(Clone)", string.Empty);
            GameFlow.Flow.canvas_UserAgreements = go.GetComponent<Canvas_UserAgreements>();
        }
        GameFlow.Flow.canvas_UserAgreements.gameObject.SetActive(true);

        GameFlow.Flow.canvas_Login.ChaObj.SetActive(false);
    }

    /// <summary>
    /// This only delegates to GPGSManager; the button groups on this panel are not changed here.
    /// </summary>
    public void ClickLogOut()
    {
        GPGSManager.Instance.LogoutGPGS();
     
    }

    public void ClickInvestigation()
    {
        ChaObj.SetActive(false);
        SoundManager.Audio.SoundPlay(3, "sfx_pop");

        if (canvas_Guide == null)
        {
            GameObject go = GameObject.Find("Canvas").GetComponent<CanvasBase>().canvas_Guide.gameObject;
            go.transform.localScale = Vector3.one;
            go.name = go.name.Replace("(Clone)", string.Empty);
            canvas_Guide = go.GetComponent<Canvas_Guide>();
        }
        canvas_Guide.gameObject.SetActive(true);
    }

    public void ClickCourt()
    {
        ChaObj.SetActive(false);
        SoundManager.Audio.SoundPlay(3, "sfx_pop");

        if (canvas_Court == null)
        {
            GameObject go = GameObject.Find("Canvas").GetComponent<CanvasBase>().canvas_Court.gameObject;
            go.transform.localScale = Vector3.one;
            go.name = go.name.Replace("(Clone)", string.Empty);
            canvas_Court = go.GetComponent<Canvas_Court>();
        }
        canvas_Court.gameObject.SetActive(true);
        // BaseSet runs after activation on every open, so the court panel is refreshed each time
        // it is shown.
        canvas_Court.BaseSet();
    }

    public void ClickGameEnd()
    {
        ChaObj.SetActive(false);
        SoundManager.Audio.SoundPlay(3, "sfx_pop");

        string txt = GameFlow.GetStringTex("msgExit");
        string ok = GameFlow.GetStringTex("btnOk");
        string cancel = GameFlow.GetStringTex("btnCancel");
        if (GameFlow.Flow.canvas_Popup == null)
        {
     
            GameObject go = GameObject.Find("Canvas").GetComponent<CanvasBase>().canvas_Popup.gameObject;

            // Unlike the other panels, the popup is scaled by 3 in X and Y.
            go.transform.localScale = new Vector3(3, 3, 1);

            go.name = go.name.Replace("(Clone)", string.Empty);

            GameFlow.Flow.canvas_Popup = go.GetComponent<Canvas_Popup>();        
        }
        GameFlow.Flow.canvas_Popup.gameObject.SetActive(true);
        GameFlow.Flow.canvas_Popup.SetPopup(1, 0, ok, txt, cancel, string.Empty, string.Empty, Canvas_Popup.OpenPopupType.Normal);
        // Removing the listeners first leaves exactly one GameEnd handler on the shared popup's
        // second button, even after repeated opens or other screens reusing it.
        GameFlow.Flow.canvas_Popup.BtnMessage[1].GetComponent<Button>().onClick.RemoveAllListeners();
        GameFlow.Flow.canvas_Popup.BtnMessage[1].GetComponent<Button>().onClick.AddListener(GameEnd);
    }

    public void GameEnd()
    {
        GameFlow.Flow.canvas_Popup.gameObject.SetActive(false);
        SoundManager.Audio.SoundPlay(3, "sfx_pop");
        Application.Quit();
    }

    public void ClickOption()
    {
        // Options open only after an id has been stored; with an empty id the click is ignored and
        // no sound plays.
        if (PlayerPrefs.GetString("id") == string.Empty)
            return;

        ChaObj.SetActive(false);
        SoundManager.Audio.SoundPlay(3, "sfx_pop");

        if (canvas_Option == null)
        {
            GameObject go = GameObject.Find("Canvas").GetComponent<CanvasBase>().canvas_Option.gameObject;
            go.transform.localScale = Vector3.one;
            go.name = go.name.Replace("(Clone)", string.Empty);
            canvas_Option = go.GetComponent<Canvas_Option>();

            // SetOption runs only on the first lookup, not on later opens.
            canvas_Option.SetOption();
        }
        canvas_Option.gameObject.SetActive(true);
    }
    #endregion

    public void ChaObjClick()
    {
        // The flag blocks re-triggering while the sixteen-second coroutine runs; AngryAni clears
        // it.
        if (bChaObjClick)
            return;

        bChaObjClick = true;
        ChaObjtext.text = GameFlow.GetStringTex("msgChaClick");
        ChaObjAni.Play("cha_leehana_angry", -1);
        StartCoroutine("AngryAni");
    }

    IEnumerator AngryAni()
    {
        yield return new WaitForSeconds(16f);
        bChaObjClick = false;

        // The restored message depends on the buttons visible when the wait ends. If the login
        // button is shown, the options button is hidden.
        if (LoginBtn.activeSelf)
        {
            ChaObjtext.text = string.Format(GameFlow.GetStringTex("msgLogin"), GameFlow.GetStringTex("btnLogin"));
            GameFlow.Flow.canvas_Login.OptionBtn.SetActive(false);
        }
        else
        {
            ChaObjtext.text = GameFlow.GetStringTex("msgStart");
            GameFlow.Flow.canvas_Login.OptionBtn.SetActive(true);
        }

        ChaObjAni.Play("cha_leehana_01", -1);
    }
}
