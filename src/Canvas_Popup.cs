/*
 * Configures and shows a reusable message popup with one or two buttons and one or two text
 * blocks. SetPopup must run each time the popup opens. It stores the popup type and button layout,
 * fills the labels, and decides whether the buttons and background appear now, later or not at
 * all. It also places and scales the panel by popup type. The close handler reads the stored
 * PopupType and the shown text to decide what extra work to do, and the Press/Up handlers drive
 * per-button animation states that SetPopup resets.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Canvas_Popup : MonoBehaviour 
{
	public Text BtnType_1;
	public Text InfoType_1;
	public int TestServerType;
	
	
	/// <summary>
	/// Button groups chosen by btnType: index 0 pairs with the single BtnType_1 label, index 1 with
	/// the two BtnType_2 labels; SetPopup hides both and shows at most one.
	/// </summary>
	public GameObject[] BtnType = new GameObject[2];
	public GameObject[] InfoType = new GameObject[2];
	public GameObject[] BtnMessage = new GameObject[3];
	
	public Text[] BtnType_2 = new Text[2];
	public Text[] InfoType_2 = new Text[2];
	string stItemName = string.Empty;
	public int ButtonType;
	public Image BGSprite;

	public Animator[] Ani = new Animator[3];

    public enum OpenPopupType
    {
        Possible = 0,
        Complete,
        ReinvestigatioNeed,
        VerifictionNeed,
        Close,
        Court,
        EpisodeSelect,
        MainLobby,
        PointOut,
        Normal,
        EvidenceSearch,
        RePointOut,
        Call,
        EvidenceRePointOut,
        ArrestFailEpisodeSelect,
        ShortPoint,
        FirstEpisodeComplete,
        EpisodeSelectMove,
        eLogin,
        Exit
    }

    public OpenPopupType PopupType = OpenPopupType.Normal;

    public void SetPopup(int btnType, int infoType, string btnName, string info, string btnName2="", string info2="", string itemName="", OpenPopupType Type = OpenPopupType.Normal)
    {
		// Underscores become commas and the two-character sequence backslash-n becomes a newline,
		// so "A_B\nC" shows as "A,B" with "C" on the next line.
		info = info.Replace("_", ",").Replace("\\n", "\n"); //개행 추가
		info2 = info2.Replace("_", ",").Replace("\\n", "\n"); //개행 추가

		PopupType = Type;
		stItemName = itemName;
		// Kept for ButtonOn, which reads it a second later to know which button group to show.
		ButtonType = btnType;
		BtnType[0].SetActive(false);
		BtnType[1].SetActive(false);
		InfoType[0].SetActive(false);
		InfoType[1].SetActive(false);
		// infoType must be 0 or 1; any other value throws here because InfoType has two slots.
		InfoType[infoType].SetActive(true);
		
		switch(btnType)
		{
			case 0:
			BtnType_1.text = btnName;
			break;
			
			case 1:
			BtnType_2[0].text = btnName;
			BtnType_2[1].text = btnName2;
			break;
		}
		
		switch(infoType)
		{
			case 0:
			InfoType_1.text = info;
			break;
			
			case 1:
			InfoType_2[0].text = info;
			InfoType_2[1].text = info2;
			break;
		}
		
		// Out of game the buttons show at once. In game they appear one second later while scFwd
		// is active. When scFwd is null neither branch runs, so both button groups stay hidden and
		// the background keeps its previous state.
		if(GameFlow.Flow.CurrentGameState == GameFlow.GameFlowState.OutGame)
        {
            BGSprite.enabled = true;
            BGSprite.GetComponent<BoxCollider>().enabled = true;
            BtnType[btnType].SetActive(true);
		}
        else
        {
            if (GameFlow.Flow.scFwd != null)
			{
				if(!GameFlow.Flow.scFwd.gameObject.activeSelf)
				{
					BGSprite.enabled = true;
					BGSprite.GetComponent<BoxCollider>().enabled = true;
					BtnType[btnType].SetActive(true);
				}
				else
				{ 
					BGSprite.enabled = false;
					BGSprite.GetComponent<BoxCollider>().enabled = false;
					StartCoroutine("ButtonOn");
				}
			}
	    }

        // Resets all three button animators to the e_btn_ani3 state, replacing any press state
        // left from the last time the popup was open.
        Ani[0].Play("e_btn_ani3", -1);
        Ani[1].Play("e_btn_ani3", -1);
        Ani[2].Play("e_btn_ani3", -1);

		// Non-Normal popups are scaled 3x in x and y. eLogin uses a fixed local pose and disables
		// the four EpisodeSelectScene colliders; other types sit 0.5 units above PrefabTransform
		// and turn only to the head's yaw.
		if(Type != OpenPopupType.Normal)
		{
            if (Type != OpenPopupType.eLogin)
            {
                this.transform.position = GameFlow.Flow.PrefabTransform.position;
                this.transform.position += new Vector3(0, 0.5f, 0);
                this.transform.localEulerAngles = new Vector3(0, GameFlow.Flow.gvrMain.TempHead.transform.eulerAngles.y, 0);
            }
            else
            {
                this.transform.localPosition = new Vector3(-982f, 668f, 1423f);
                this.transform.localEulerAngles = new Vector3(0, - 35f, 0);
                GameObject.Find("EpisodeSelectSceneObj").GetComponent<EpisodeSelectScene>().colliderObj[0].enabled = false;
                GameObject.Find("EpisodeSelectSceneObj").GetComponent<EpisodeSelectScene>().colliderObj[1].enabled = false;
                GameObject.Find("EpisodeSelectSceneObj").GetComponent<EpisodeSelectScene>().colliderObj[2].enabled = false;
                GameObject.Find("EpisodeSelectSceneObj").GetComponent<EpisodeSelectScene>().colliderObj[3].enabled = false;
            }
			this.transform.localScale = new Vector3(3f,3f,1f);
		}
		else
		{
			this.transform.localScale = Vector3.one;
		}
		
		// Moving to sibling index 10 draws the popup after lower-indexed siblings under the same
		// parent.
		GameFlow.Flow.canvas_Popup.GetComponent<RectTransform>().SetSiblingIndex(10);
	}
	
    IEnumerator ButtonOn()
    {
		yield return new WaitForSeconds(1f);
		BtnType[ButtonType].SetActive(true);

	}
	
	public void ClickCancel()
	{
        SoundManager.Audio.SoundPlay(3, "sfx_pop", false);
        gameObject.SetActive(false);
    }
	
	public void ClickClose()
	{
        // The exit popup is recognised by comparing the shown text with the localized msgExit
        // string; closing it shows the login character again unless the agreements screen is
        // visible.
        if (GameFlow.Flow.canvas_Login != null && InfoType_1.text == GameFlow.GetStringTex("msgExit"))
        {
            if (GameFlow.Flow.canvas_UserAgreements != null && !GameFlow.Flow.canvas_UserAgreements.gameObject.activeSelf)
            {
                GameFlow.Flow.canvas_Login.ChaObj.SetActive(true);
            }
        }
        SoundManager.Audio.SoundPlay(3, "sfx_pop", false);
        gameObject.SetActive(false);
        if (GameFlow.Flow.canvas_Login != null)
        {
            if (GameFlow.Flow.canvas_Login.canvas_Court != null)
            {
                GameFlow.Flow.canvas_Login.canvas_Court.GamePointRefresh();
            }
        }

        // PopupType keeps the value from the last SetPopup, so closing a popup opened as eLogin
        // calls LoginGPGS.
        if (PopupType == OpenPopupType.eLogin)
        {
            GPGSManager.Instance.LoginGPGS();
        }
    }
	
	public void ClickConfirmation()
	{
        SoundManager.Audio.SoundPlay(3, "sfx_pop", false);
    }

    /// <summary>
    /// Each Press method plays the pressed state on button 0, 1 or 2, and the matching Up method
    /// plays the release state.
    /// </summary>
    public void Press0()
    {
        Ani[0].Play("e_btn_ani", -1);
    }
    public void Press1()
    {
        Ani[1].Play("e_btn_ani", -1);
    }
    public void Press2()
    {
        Ani[2].Play("e_btn_ani", -1);
    }

    public void Up0()
    {
        Ani[0].Play("e_btn_ani2", -1);
    }
    public void Up1()
    {
        Ani[1].Play("e_btn_ani2", -1);
    }
    public void Up2()
    {
        Ani[2].Play("e_btn_ani2", -1);
    }
}
