/*
 * Runs the option screen. SetOption fills the labels and sets the three sound check marks from
 * PlayerPrefs, where 0 means on. Each sound click then flips both its Check entry and its stored
 * preference between 0 and 1 and tells SoundManager to mute or unmute that channel. The log-out
 * and leave buttons share one popup through SetPopupPrefab, which points the popup's second button
 * at LogOut or DropOut. Closing shows the login character again and hides this screen.
 */
using UnityEngine;
using UnityEngine.UI;

// 옵션 화면 관리 클래스

public class Canvas_Option : MonoBehaviour
{
public Text VrText;
public GameObject VrCheckBackObj;
public GameObject VrCheckObj;
public bool VrCheck;

public GameObject ParentObj;
public Text UserID;    

public GameObject CreateObj;

/// <summary>
/// SetOption fills only slots 0 through 5.
/// </summary>
public Text[] TextLabel = new Text[10]; // 0 : option, 1 : BGM, 2 : SFX, 3 : Voice, 4 : Notice, 5 : Community
/// <summary>
/// Index 0 is BGM, 1 is effects and 2 is voice in CheckObj, Check and the matching click handlers.
/// </summary>
public GameObject[] CheckObj = new GameObject[3];
public bool[] Check = new bool[3];
public BoxCollider[] collider = new BoxCollider[3];

/// <summary>
/// Call this before any sound click, so that each Check entry starts out matching its preference;
/// the click handlers flip Check without reading it from PlayerPrefs.
/// </summary>
public void SetOption()
    {
        // UI 컬라이더 끄기
        collider[0].enabled = false;
        collider[1].enabled = false;
        collider[2].enabled = false;

        // VR Mode 문구 
        VrText.text = string.Empty;
        // VrCheck starts true while its mark is hidden, so the first ClickVr after this sets
        // VrCheck and GameFlow.Flow.VRMode to false.
        VrCheck = true;
        VrCheckBackObj.GetComponent<Image>().enabled = false;
        VrCheckObj.GetComponent<Image>().enabled = false;

        // Text Label 설정
        TextLabel[0].text = GameFlow.GetStringTex("titleOption");
        TextLabel[1].text = GameFlow.GetStringTex("btnBgm");
        TextLabel[2].text = GameFlow.GetStringTex("btnSfx");
        TextLabel[3].text = GameFlow.GetStringTex("btnVoice");
        
        TextLabel[4].text = GameFlow.GetStringTex("btnNotice");           
        TextLabel[5].text = GameFlow.GetStringTex("btnCommunity");

        // Option 설정
        CheckObj[0].GetComponent<Image>().enabled = false;
        CheckObj[1].GetComponent<Image>().enabled = false;
        CheckObj[2].GetComponent<Image>().enabled = false;

        // BGM Check 설정
        if (PlayerPrefs.GetInt("BGSound") == 0)
        {
            Check[0] = true;
            CheckObj[0].GetComponent<Image>().enabled = true;
        }
        else
        {
            Check[0] = false;
        }

        // Effect Check 설정
        if (PlayerPrefs.GetInt("EffectSound") == 0)
        {
            Check[1] = true;
            CheckObj[1].GetComponent<Image>().enabled = true;
        }
        else
        {
            Check[1] = false;
        }

        // Voice Check 설정
        if (PlayerPrefs.GetInt("VoiceSound") == 0)
        {
            Check[2] = true;
            CheckObj[2].GetComponent<Image>().enabled = true;
        }
        else
        {
            Check[2] = false;
        }
    }

// VR Mode onoff
public void ClickVr()
    {
        VrCheck = !VrCheck;
      
        // The VR mark and the global VRMode always take the same value after a click.
        VrCheckObj.GetComponent<Image>().enabled = VrCheck;
        GameFlow.Flow.VRMode = VrCheck;
    }

// Click BGM On Off
public void ClickBGSound()
    {
        // The pop plays before the toggle, so it plays on the effect channel even when BGM is
        // being turned off.
        SoundManager.Audio.SoundPlay((int)SoundType.Sound_Effect, "sfx_pop");
        Check[0] = !Check[0];

        // The branch follows the stored preference, not Check; for example, a preference of 0
        // becomes 1, the BGM channel is muted, and Check[0] goes from true to false, which hides
        // the mark.
        if (PlayerPrefs.GetInt("BGSound") == 0)
        {
            PlayerPrefs.SetInt("BGSound", 1);
            SoundManager.Audio.SoundOff((int)SoundType.Sound_Bg);
        }
        else
        {
            PlayerPrefs.SetInt("BGSound", 0);
            SoundManager.Audio.SoundOn((int)SoundType.Sound_Bg);
        }

        CheckObj[0].GetComponent<Image>().enabled = Check[0];
    }

// Click Effect On Off
public void ClickEffectSound()
    {
        SoundManager.Audio.SoundPlay((int)SoundType.Sound_Effect, "sfx_pop");
        Check[1] = !Check[1];

        // Turning effects off here mutes the channel that the pop on the line above just played
        // on.
        if (PlayerPrefs.GetInt("EffectSound") == 0)
        {
            PlayerPrefs.SetInt("EffectSound", 1);
            SoundManager.Audio.SoundOff((int)SoundType.Sound_Effect);
        }
        else
        {
            PlayerPrefs.SetInt("EffectSound", 0);
            SoundManager.Audio.SoundOn((int)SoundType.Sound_Effect);
        }

        CheckObj[1].GetComponent<Image>().enabled = Check[1];
    }

public void ClickVoiceSound()
    {
        SoundManager.Audio.SoundPlay((int)SoundType.Sound_Effect, "sfx_pop");
        Check[2] = !Check[2];

        if (PlayerPrefs.GetInt("VoiceSound") == 0)
        {
            PlayerPrefs.SetInt("VoiceSound", 1);
            SoundManager.Sound[(int)SoundType.Sound_Effect].clip = null;

            SoundManager.Audio.SoundOff((int)SoundType.Sound_Voice);
        }
        else
        {
            PlayerPrefs.SetInt("VoiceSound", 0);
            SoundManager.Sound[(int)SoundType.Sound_Effect].clip = null;

            SoundManager.Audio.SoundOn((int)SoundType.Sound_Voice);
        }

        CheckObj[2].GetComponent<Image>().enabled = Check[2];
    }

// 고객센터
public void ClickCUstomerCenter()
    {
        SoundManager.Audio.SoundPlay((int)SoundType.Sound_Effect, "sfx_pop");

        Application.OpenURL("http://community.example/ArticleList?menuid=9");
    }

// 커뮤니티
public void ClickCommunity()
    {
        SoundManager.Audio.SoundPlay((int)SoundType.Sound_Effect, "sfx_pop");

        Application.OpenURL("http://community.example/");
    }

// Quest
public void ClickQuest()
    {
        SoundManager.Audio.SoundPlay((int)SoundType.Sound_Effect, "sfx_pop");

        Application.OpenURL("https://link.example/quest");
    }

// FAQ
public void ClickFAQ()
    {
        SoundManager.Audio.SoundPlay((int)SoundType.Sound_Effect, "sfx_pop");

        Application.OpenURL("http://community.example/ArticleList?menuid=11");
    }

// 로그아웃
public void ClickLogOut()
    {
        SoundManager.Audio.SoundPlay((int)SoundType.Sound_Effect, "sfx_pop");

        // The second label is empty and the second button label is not, so SetPopupPrefab asks for
        // two buttons and one message line.
        string Label1 = GameFlow.GetStringTex("msgLogout");
        string Label2 = string.Empty;
        string BtnLabel1 = GameFlow.GetStringTex("btnOk");        
        string BtnLabel2 = GameFlow.GetStringTex("btnCancel");
        SetPopupPrefab(Label1, BtnLabel1, Label2, BtnLabel2, (int)PopupType.LogOut);
    }

// 탈퇴
public void ClickLeave()
    {
        SoundManager.Audio.SoundPlay((int)SoundType.Sound_Effect, "sfx_pop");

        string Label1 = GameFlow.GetStringTex("msgDropout");
        string Label2 = string.Empty;
        string BtnLabel1 = GameFlow.GetStringTex("btnOk");
        string BtnLabel2 = GameFlow.GetStringTex("btnCancel");
        SetPopupPrefab(Label1, BtnLabel1, Label2, BtnLabel2, (int)PopupType.Dropout);
    }

// Exit clicked
public void ClickClose()
    {
        // This needs GameFlow.Flow.canvas_Login to be set already.
        GameFlow.Flow.canvas_Login.ChaObj.SetActive(true);
        SoundManager.Audio.SoundPlay((int)SoundType.Sound_Effect, "sfx_pop");
        gameObject.SetActive(false);        
    }

// 프리팹 정보 세팅
//-----------------------------------------------------------------------------
// param string info1         : 첫번째 라벨 정보
// param string btn1         : 첫번째 버튼 정보    
// param string info2         : 두번째 라벨 정보
// param string btn2         : 두번째 버튼 정보 
// param int type     : 팝업 종류
//-----------------------------------------------------------------------------
private void SetPopupPrefab(string info1, string btn1, string info2, string btn2, int type)
    {
        // Each flag is 1 only when its second string is non-empty; ClickLogOut's call, for
        // example, gives btn 1 and info 0.
        int btn = 0;

        if (!string.Equals(btn2, string.Empty))
            btn = 1;

        int info = 0;

        if (!string.Equals(info2, string.Empty))
            info = 1;

        // The popup canvas is looked up once through the scene object named "Canvas" and cached;
        // the 2,2,1 scale and the removal of "(Clone)" from its name happen only on that first
        // lookup.
        if (GameFlow.Flow.canvas_Popup == null)
        {
            GameObject temp = GameObject.Find("Canvas").GetComponent<CanvasBase>().canvas_Popup.gameObject;
            temp.transform.localScale = new Vector3(2, 2, 1);
            temp.name = temp.name.Replace("(Clone)", string.Empty);
            GameFlow.Flow.canvas_Popup = temp.GetComponent<Canvas_Popup>();
        }

        GameFlow.Flow.canvas_Popup.gameObject.SetActive(true);
        GameFlow.Flow.canvas_Popup.SetPopup(btn, info, btn1, info1, btn2, info2, string.Empty, Canvas_Popup.OpenPopupType.Normal);

        // Any other type leaves the second button's listeners as they were.
        switch (type)
        {
            case (int)PopupType.LogOut:
                // Removing listeners before adding one stops repeated opens from stacking LogOut
                // or DropOut handlers on the same button; RemoveAllListeners does not touch
                // listeners set in the Inspector.
                GameFlow.Flow.canvas_Popup.BtnMessage[1].GetComponent<Button>().onClick.RemoveAllListeners();
                GameFlow.Flow.canvas_Popup.BtnMessage[1].GetComponent<Button>().onClick.AddListener(LogOut);
                break;

            case (int)PopupType.Dropout:
                GameFlow.Flow.canvas_Popup.BtnMessage[1].GetComponent<Button>().onClick.RemoveAllListeners();
                GameFlow.Flow.canvas_Popup.BtnMessage[1].GetComponent<Button>().onClick.AddListener(DropOut);
                break;
        }
    }

// 로그아웃 확인
private void LogOut()
    {
        SoundManager.Audio.SoundPlay((int)SoundType.Sound_Effect, "sfx_pop");
        // Log-out goes to Google Play Games through GPGSManager.
        GPGSManager.Instance.LogoutGPGS();
    }

// 탈퇴 확인
private void DropOut()
    {
        SoundManager.Audio.SoundPlay((int)SoundType.Sound_Effect, "sfx_pop");
        // With local data only the pop plays and no drop-out request is sent.
        if (GameFlow.Flow.bLocalData == false)
        {
            TheLostServer.Instance.DropoutClick();
        }
     
    }

    // 캐릭터 생성
    public void ClickCreate()
    {
        SoundManager.Audio.SoundPlay((int)SoundType.Sound_Effect, "sfx_pop");
        // The creation popup must be assigned in CreateObj and carry a Canvas_PopupCreate
        // component.
        CreateObj.GetComponent<Canvas_PopupCreate>().SetActiveCreate();
    }
}
