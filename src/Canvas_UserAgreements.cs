/*
 * Runs the terms and personal-information agreement screen, with two checkboxes tracked in Check.
 * Each toggle swaps its box sprite between AgreeOn and AgreeOff and shows or hides its check mark.
 * Start and LoginSelect both reset the boxes to unchecked, and LoginSelect also returns to the
 * login screen. ClickNextStep calls LoginGPGS only when both boxes are checked. Otherwise it opens
 * the shared Canvas_Popup, as ClickGameEnd does, finding and caching the popup first if GameFlow
 * has none, and binds one popup button to Close or GameEnd.
 */
using UnityEngine;
using UnityEngine.UI;

public class Canvas_UserAgreements : MonoBehaviour
{
    public Text[] TextLabel = new Text[4];

    public Text[] InfoLabel = new Text[2];

    public Image[] CheckBtnSprite = new Image[2];
    public Image[] CheckSprite = new Image[2];

    /// <summary>
    /// Index 0 is the terms box and index 1 the personal-information box; both must be true for
    /// ClickNextStep to proceed.
    /// </summary>
    public bool[] Check = new bool[2];

    public Text[] text = new Text[7];

    // Use this for initialization
    void Start ()
    {
        Check[0] = false;
        Check[1] = false;

        // Loads every sprite from the sheet and takes the first one named AgreeOff; if no sprite
        // has that name, both boxes keep their current sprite.
        Sprite[] Icon = Resources.LoadAll<Sprite>("Canvas/OutGame/UserAgreements/UserAgreements");
        for (int i = 0; i < Icon.Length; i++)
        {
            if (Icon[i].name == "AgreeOff")
            {
                CheckBtnSprite[0].sprite = Icon[i];
                CheckBtnSprite[1].sprite = Icon[i];

                break;
            }

        }

        CheckSprite[0].gameObject.SetActive(false);
        CheckSprite[1].gameObject.SetActive(false);

        // Each label slot gets its own localized string, except slots 2 and 4, which share the
        // btnSeeContent text.
        text[0].text = GameFlow.GetStringTex("AgreeTermsPersonal");
        text[1].text = GameFlow.GetStringTex("btnTerms");
        text[2].text = GameFlow.GetStringTex("btnSeeContent");
        text[3].text = GameFlow.GetStringTex("btnPersonal");
        text[4].text = GameFlow.GetStringTex("btnSeeContent");
        text[5].text = GameFlow.GetStringTex("btnAgreeYes");
        text[6].text = GameFlow.GetStringTex("btnAgreeNo");
    }
	
    public void ClickUserAgreements()
    {
        SoundManager.Audio.SoundPlay(3, "sfx_pop", false);

        // Flips the terms box, then reloads the sheet to pick the sprite for the new state; the
        // check mark follows Check[0] directly.
        Check[0] = !Check[0];

        Sprite[] Icon = Resources.LoadAll<Sprite>("Canvas/OutGame/UserAgreements/UserAgreements");
        if (Check[0])
        {
            for (int i = 0; i < Icon.Length; i++)
            {
                if (Icon[i].name == "AgreeOn")
                {
                    CheckBtnSprite[0].sprite = Icon[i];

                    break;
                }
            }
        }
        else
        {
            for (int i = 0; i < Icon.Length; i++)
            {
                if (Icon[i].name == "AgreeOff")
                {
                    CheckBtnSprite[0].sprite = Icon[i];

                    break;
                }
            }
        }

        CheckSprite[0].gameObject.SetActive(Check[0]);
    }

    public void ClickUserAgreementsURL()
    {
        SoundManager.Audio.SoundPlay(3, "sfx_pop", false);
        Application.OpenURL("http://policies.example/xe/terms");
    }
   
    public void ClickPersonalInformation()
    {
        SoundManager.Audio.SoundPlay(3, "sfx_pop", false);

        // Same toggle as ClickUserAgreements, applied to slot 1.
        Check[1] = !Check[1];

        Sprite[] Icon = Resources.LoadAll<Sprite>("Canvas/OutGame/UserAgreements/UserAgreements");
        if (Check[1])
        {
            for (int i = 0; i < Icon.Length; i++)
            {
                if (Icon[i].name == "AgreeOn")
                {
                    CheckBtnSprite[1].sprite = Icon[i];

                    break;
                }
            }
        }
        else
        {
            for (int i = 0; i < Icon.Length; i++)
            {
                if (Icon[i].name == "AgreeOff")
                {
                    CheckBtnSprite[1].sprite = Icon[i];

                    break;
                }
            }
        }

        CheckSprite[1].gameObject.SetActive(Check[1]);

    }

    public void ClickPersonalInformationURL()
    {
        SoundManager.Audio.SoundPlay(3, "sfx_pop", false);
        Application.OpenURL("http://policies.example/xe/privacy");
    }

    public void ClickNextStep()
    {
        SoundManager.Audio.SoundPlay(3, "sfx_pop", false);
        if (Check[0] && Check[1])
        {
            // Both flags are set before LoginGPGS is called, so they are already true when that
            // call runs.
            GameFlow.Flow.bLogin = true;
            GameFlow.Flow.bGoogleLogin = true;
            GPGSManager.Instance.LoginGPGS();
        }
        else
        {
            string TitleMassage = GameFlow.GetStringTex("AgreeNeedAll");
            string okMassage = GameFlow.GetStringTex("btnOk");

            // When GameFlow has no popup yet, it takes the one held by the CanvasBase on the
            // object named Canvas. It resets that popup's scale, removes the (Clone) suffix from
            // its name and caches it in GameFlow for later calls.
            if (GameFlow.Flow.canvas_Popup == null)
            {
                var popup = GameObject.Find("Canvas").GetComponent<CanvasBase>().canvas_Popup.gameObject;
                popup.transform.localScale = new Vector3(1, 1, 1);
                popup.name = popup.name.Replace("(Clone)", string.Empty);
                GameFlow.Flow.canvas_Popup = popup.GetComponent<Canvas_Popup>();
            }

            GameFlow.Flow.canvas_Popup.gameObject.SetActive(true);
            // btnType 0 gives a single button labelled with the OK text, above the AgreeNeedAll
            // message.
            GameFlow.Flow.canvas_Popup.SetPopup(0, 0, okMassage, TitleMassage);

            // Clearing runtime listeners first keeps handlers added by earlier popups from also
            // firing. Only Close is bound, which hides the popup and leaves both boxes as they
            // are.
            GameFlow.Flow.canvas_Popup.BtnMessage[0].GetComponent<Button>().onClick.RemoveAllListeners();
            GameFlow.Flow.canvas_Popup.BtnMessage[0].GetComponent<Button>().onClick.AddListener(delegate { this.Close(); });
        }
    }

    /// <summary>
    /// Resets both boxes to unchecked with AgreeOff sprites and hides this screen. It then restores
    /// the login screen: character shown with the msgStart text, option button shown, login button
    /// hidden.
    /// </summary>
    public void LoginSelect()
    {
        Check[0] = false;
        Check[1] = false;

        Sprite[] Icon = Resources.LoadAll<Sprite>("Canvas/OutGame/UserAgreements/UserAgreements");
        for (int i = 0; i < Icon.Length; i++)
        {
            if (Icon[i].name == "AgreeOff")
            {
                CheckBtnSprite[0].sprite = Icon[i];
                CheckBtnSprite[1].sprite = Icon[i];

                break;
            }

        }

        CheckSprite[0].gameObject.SetActive(false);
        CheckSprite[1].gameObject.SetActive(false);

        gameObject.SetActive(false);

        GameFlow.Flow.canvas_Login.ChaObj.SetActive(true);
        GameFlow.Flow.canvas_Login.ChaObjtext.text = GameFlow.GetStringTex("msgStart");
        GameFlow.Flow.canvas_Login.bChaObjClick = false;
        GameFlow.Flow.canvas_Login.OptionBtn.SetActive(true);
        GameFlow.Flow.canvas_Login.Ani.Play("login_ani_nomal", -1);
        GameFlow.Flow.canvas_Login.LoginBtn.SetActive(false);
    }

    public void ClickGameEnd()
    {
        SoundManager.Audio.SoundPlay(3, "sfx_pop", false);
        string TitleMassage = GameFlow.GetStringTex("AgreeExit");
        string okMassage = GameFlow.GetStringTex("btnOk"); 
        string cancelMassage = GameFlow.GetStringTex("btnCancel"); 

        if (GameFlow.Flow.canvas_Popup == null)
        {
            var popup = GameObject.Find("Canvas").GetComponent<CanvasBase>().canvas_Popup.gameObject;
            popup.transform.localScale = new Vector3(1, 1, 1);
            popup.name = popup.name.Replace("(Clone)", string.Empty);
            GameFlow.Flow.canvas_Popup = popup.GetComponent<Canvas_Popup>();
        }

        GameFlow.Flow.canvas_Popup.gameObject.SetActive(true);
        // btnType 1 lays out two buttons, with the OK text on the first label and the cancel text
        // on the second.
        GameFlow.Flow.canvas_Popup.SetPopup(1, 0, okMassage, TitleMassage, cancelMassage);

        // Only BtnMessage[1] is rebound, to GameEnd; the other buttons keep whatever handlers they
        // already have.
        GameFlow.Flow.canvas_Popup.BtnMessage[1].GetComponent<Button>().onClick.RemoveAllListeners();
        GameFlow.Flow.canvas_Popup.BtnMessage[1].GetComponent<Button>().onClick.AddListener(delegate { this.GameEnd(); });
    }

    void GameEnd()
    {
        GameFlow.Flow.canvas_Popup.gameObject.SetActive(false);
        SoundManager.Audio.SoundPlay(3, "sfx_pop", false);
        // Application.Quit has no effect while running in the editor.
        Application.Quit();
    }

    void Close()
    {
        SoundManager.Audio.SoundPlay(3, "sfx_pop", false);
        GameFlow.Flow.canvas_Popup.gameObject.SetActive(false);
    }
}
