/*
 * Drives the court shop window. BaseSet fills four item slots from the CourtData table, shows the
 * point balance, and decides whether the review button is shown. Start and Update gate a
 * rewarded-video button on a per-user cooldown stored in PlayerPrefs under UID + "EndAds", and
 * HandleShowResult writes that end time after a finished ad. A shared popup is found on the scene
 * Canvas and cached on GameFlow.Flow the first time it is needed; its first button is then rewired
 * to Close. ClickClose and Close both refresh the point label before hiding their window.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using Google.ProtocolBuffers;

public class Canvas_Court : MonoBehaviour {

	/// <summary>
	/// 상점판매 목록 타입
	/// </summary>
	public enum TabType
	{
		Package,
		Verifiction,
		Reinvestigation
	};

	/// <summary>
	/// Current tab. BaseSet resets it to Package; SetItem receives it but fills the slots from
	/// CourtData whatever its value.
	/// </summary>
	public TabType Type;
	/// <summary>
	/// Slot parents. BaseSet puts one canvas_Item_s prefab under each empty slot, and SetItem
	/// indexes the slots by CourtData row, so the table's row count must not exceed this array's
	/// length.
	/// </summary>
	public GameObject[] ItemList = new GameObject[4];
	public UnityEngine.UI.Text ItemCount;
	public UnityEngine.UI.Text TitleLabel;

	/// <summary>
	/// Ad button. The enabled flag of its BoxCollider is the switch that ShowRewardedAd checks and
	/// that Start and Update turn on and off with the cooldown.
	/// </summary>
	public GameObject UnityAdsObj;
	public UnityEngine.UI.Image UnityAdsSprite;
	public UnityEngine.UI.Text UnityAdsLabel;

	public UnityEngine.UI.Text GradePointLabel;

    public GameObject ParentObj;
	private string BtnOn = "CourtTabOn";
	private string BtnOff = "CourtTabOff";

    /// <summary>
    /// Set when an ad is requested and cleared in each of the three results HandleShowResult
    /// handles, so it is true only while an ad result is pending.
    /// </summary>
    public bool bUnityAds;

    /// <summary>
    /// Review button: shown when GameFlow.Flow.GameComment is 0, hidden when it is 1, and left as
    /// it is for any other value.
    /// </summary>
    public GameObject GameCommentBtn;

    /// <summary>
    /// 기초 셋팅
    /// </summary>
    public void BaseSet()
	{
		

		UnityAdsLabel.text = GameFlow.GetStringTex("btnAds");
		// The btnAppraisal text is a format string whose placeholder receives the fixed 100-point
		// reward, the same amount GradePointPopup reports.
		GradePointLabel.text = string.Format(GameFlow.GetStringTex("btnAppraisal"), 100);

		//아이템 생성
		for (int i = 0; i < 4; i++)
		{
			// Only empty slots get a new prefab, so calling BaseSet again reuses the existing
			// items instead of stacking duplicates.
			if(ItemList[i].transform.childCount == 0)
			{
				GameObject Obj = Instantiate(Resources.Load("Prefabs/canvas_Item_s", typeof(GameObject))) as GameObject;
				Obj.transform.parent = ItemList[i].transform;
				Obj.transform.localScale = Vector3.one;
				Obj.transform.localPosition = Vector3.zero;
				// Removing the "(Clone)" suffix keeps the child's name equal to the prefab name.
				Obj.name = Obj.name.Replace("(Clone)", string.Empty);
			}
		}

		Type = TabType.Package;
		// Concatenates the raw point count with the localized unit string, e.g. 250 followed by
		// that unit text.
		ItemCount.text = GameFlow.Flow.GamePoint + GameFlow.GetStringTex("point");
		TitleLabel.text = GameFlow.GetStringTex("titleShop");

		// Must run after the loop above, because SetItem calls GetComponentInChildren on each slot
		// and needs the instantiated prefab to be there.
		SetItem(Type);

	    if (GameFlow.Flow.GameComment == 0)
	    {
	        GameCommentBtn.SetActive(true);
	    }
	    else if (GameFlow.Flow.GameComment == 1)
	    {
	        GameCommentBtn.SetActive(false);
	    }
	}

	/// <summary>
	/// 포인트 보유량 갱신
	/// </summary>
	public void GamePointRefresh()
	{
		ItemCount.text = GameFlow.Flow.GamePoint + GameFlow.GetStringTex("point");
	}

	/// <summary>
	/// 창 닫기
	/// </summary>
    public void ClickClose()
    {
		GamePointRefresh();
        // Shows the character object on the login canvas again before this window is deactivated.
        GameFlow.Flow.canvas_Login.ChaObj.SetActive(true);
        SoundManager.Audio.SoundPlay((int)SoundManager.AudioType.SE_ONESHOT, "sfx_pop");
        gameObject.SetActive(false);
    }

	/// <summary>
	/// 강화 항목 정보 셋팅
	/// </summary>
	private void SetItem(TabType type)
	{
		// Row i of CourtData goes to slot i. The row index is passed along so that Canvas_Item can
		// later read that row's product_id when buying.
		for (int i = 0; i < CsvLoading.Csv.CourtData.Count; i++)
		{
			ItemList[i].GetComponentInChildren<Canvas_Item>().ItemSet(i,
			                                               CsvLoading.Csv.CourtData[i]["type"].ToString(),
			                                               CsvLoading.Csv.CourtData[i]["icon_img"].ToString(),
			                                               CsvLoading.Csv.CourtData[i]["name"].ToString(),
			                                               CsvLoading.Csv.CourtData[i]["price"].ToString(),
			                                               CsvLoading.Csv.CourtData[i]["rw_value"].ToString(),
			                                               CsvLoading.Csv.CourtData[i]["bonus_img"].ToString());
		}
	}

	/// <summary>
	/// 유니티 광고
	/// </summary>
	public void ShowRewardedAd()
    {
		// The collider works as the cooldown lock. Start and Update disable it while a stored
		// EndAds time is still in the future, so taps during the cooldown do nothing.
		if(UnityAdsObj.GetComponent<BoxCollider>().enabled == true)
		{
			SoundManager.Audio.SoundPlay((int)SoundManager.AudioType.SE_ONESHOT, "sfx_pop");
            // The ad outcome arrives later in HandleShowResult; the cooldown and the reward are
            // applied only there.
            ShowOptions options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
		    bUnityAds = true;
        }
    }

	void Start()
	{
		// An end time already in the past clears the cooldown and enables the button. One still in
		// the future shows the off sprite and disables it.
		if(PlayerPrefs.GetString(GameFlow.Flow.UID + "EndAds") != string.Empty)
		{
			// Now is turned into a string and parsed back, so the current time goes through the
			// same string format as the stored end time before the two are subtracted.
			TimeSpan diff = Convert.ToDateTime(PlayerPrefs.GetString(GameFlow.Flow.UID + "EndAds")) - Convert.ToDateTime(System.DateTime.Now.ToString());
			if(diff.TotalSeconds < 0)
			{
				PlayerPrefs.SetString(GameFlow.Flow.UID + "EndAds", string.Empty);
	            // Sprites come from one sliced sheet and are picked by name. If no name matches,
	            // the image keeps its previous sprite.
	            Sprite[] spr = Resources.LoadAll<Sprite>("Canvas/OutGame/Court_s/Court_s");
                for (int i = 0; i < spr.Length; i++)
                {
                    if (spr[i].name == "PopupOn2")
                    {
                        UnityAdsSprite.sprite = spr[i];
                        break;
                    }
                }
				UnityAdsObj.GetComponent<BoxCollider>().enabled = true;
			}
			else
			{
	            Sprite[] spr = Resources.LoadAll<Sprite>("Canvas/OutGame/Court_s/Court_s");
                for (int i = 0; i < spr.Length; i++)
                {
                    if (spr[i].name == "PopupOff")
                    {
                        UnityAdsSprite.sprite = spr[i];
                        break;
                    }
                }
				UnityAdsObj.GetComponent<BoxCollider>().enabled = false;
			}
		}

		// The first-shop message appears only when both tutorial flags are true.
		if (GameFlow.Flow.EpisodeOpenTutorial == true && GameFlow.Flow.CourtOpenTutorial == true)
		{			
			string stInfo = GameFlow.GetStringTex("msgFirstShop");
			string stBtn1 = GameFlow.GetStringTex("btnOk");						
			if(GameFlow.Flow.canvas_Popup == null)
			{
				// Caches the scene Canvas's popup on GameFlow.Flow. It is scaled 3x here but 2x in
				// GradePointPopup and Canvas_Item, so whichever caller runs first sets the cached
				// popup's scale.
				GameObject PopupObj = GameObject.Find("Canvas").GetComponent<CanvasBase>().canvas_Popup.gameObject;
				PopupObj.transform.localScale = new Vector3(3f,3f,1);
				PopupObj.name = PopupObj.name.Replace("(Clone)", string.Empty);
				GameFlow.Flow.canvas_Popup = PopupObj.GetComponent<Canvas_Popup>();
			}
			
			GameFlow.Flow.canvas_Popup.gameObject.SetActive(true);
			GameFlow.Flow.canvas_Popup.SetPopup(0,0,stBtn1,stInfo,string.Empty,string.Empty,string.Empty);
			// Old listeners are cleared first because the popup is shared; otherwise handlers
			// added by other windows would also fire on OK.
			GameFlow.Flow.canvas_Popup.BtnMessage[0].GetComponent<Button>().onClick.RemoveAllListeners();
			GameFlow.Flow.canvas_Popup.BtnMessage[0].GetComponent<Button>().onClick.AddListener(() => Close());

			if(!GameFlow.Flow.bLocalData)
			{
				TheLostServer.Instance.StoreClick();
			}
		}
	}

    /// <summary>
    /// Runs every frame to mirror the cooldown. With no stored end time, the button shows the
    /// localized ad label and is enabled. Otherwise it shows the remaining minutes and seconds and
    /// stays disabled.
    /// </summary>
    void Update()
	{
        if(PlayerPrefs.GetString(GameFlow.Flow.UID + "EndAds") == string.Empty)
        {
            UnityAdsLabel.text = GameFlow.GetStringTex("btnAds");
            
            Sprite[] spr = Resources.LoadAll<Sprite>("Canvas/OutGame/Court_s/Court_s");
            for (int i = 0; i < spr.Length; i++)
            {
                if (spr[i].name == "PopupOn2")
                {
                    UnityAdsSprite.sprite = spr[i];
                    break;
                }
            }
            UnityAdsObj.GetComponent<BoxCollider>().enabled = true;
        }
        else
        {
			TimeSpan diff = Convert.ToDateTime(PlayerPrefs.GetString(GameFlow.Flow.UID + "EndAds")) - Convert.ToDateTime(System.DateTime.Now.ToString());
			if(diff.TotalSeconds < 0)
			{
                // A negative remainder clears the stored time, so the next frame takes the enabled
                // branch. This frame still shows the countdown.
                PlayerPrefs.SetString(GameFlow.Flow.UID + "EndAds", string.Empty);
                
			}
			
			string sec = diff.Seconds.ToString();
			
			// Seconds below 10 get a leading zero, while minutes are not padded: 4 minutes 7
			// seconds shows as "4 : 07".
			if(diff.Seconds < 10)
			{
				sec = "0" + diff.Seconds;
			}
			
			UnityAdsLabel.text = diff.Minutes+ " : " + sec;

            Sprite[] spr = Resources.LoadAll<Sprite>("Canvas/OutGame/Court_s/Court_s");
            for (int i = 0; i < spr.Length; i++)
            {
                if (spr[i].name == "PopupOff")
                {
                    UnityAdsSprite.sprite = spr[i];
                    break;
                }
            }
            UnityAdsObj.GetComponent<BoxCollider>().enabled = false;
        }
	}

    /// <summary>
    /// Finished starts a five-minute cooldown by storing Now plus 5 minutes. It marks the point
    /// grant's source as UnityAds through CurrentGamePoint and notifies the server unless
    /// bLocalData is set. Skipped and Failed only clear bUnityAds and log an error.
    /// </summary>
    private void HandleShowResult(ShowResult result) {
        switch (result) {
            case ShowResult.Finished:


                string sStart = System.DateTime.Now.ToString();
                string sEnd = System.DateTime.Now.AddMinutes(5).ToString();

                DateTime dtStart = Convert.ToDateTime(sStart);
                DateTime dtEnd = Convert.ToDateTime(sEnd);
                TimeSpan diff = dtEnd - dtStart;

                // Stored in the default DateTime string form, which is the form Start and Update
                // parse back.
                PlayerPrefs.SetString(GameFlow.Flow.UID + "EndAds", sEnd);

                GameFlow.Flow.CurrentGamePoint = GameFlow.GamePointUse.UnityAds;
                
                if(!GameFlow.Flow.bLocalData)
				{
			        TheLostServer.Instance.AdvertisementClick();
				}

                bUnityAds = false;
                break;
            case ShowResult.Skipped:
                bUnityAds = false;
                Debug.LogError("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                bUnityAds = false;
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }

    /// <summary>
    /// Only reports the click to the server; with bLocalData set it just plays the sound. The store
    /// page is opened by GradePoint, which is not called from here.
    /// </summary>
    public void ClickGradePoint()
    {
        SoundManager.Audio.SoundPlay((int)SoundManager.AudioType.SE_ONESHOT, "sfx_pop");

        if (!GameFlow.Flow.bLocalData)
        {
           TheLostServer.Instance.CommentClick();
        }
    }



    /// <summary>
    /// Opens the store page and hides the review button on the court canvas held by canvas_Login.
    /// When get is true, it also starts GradePointPopup, which shows the reward message after one
    /// second.
    /// </summary>
    public void GradePoint(bool get)
    {
        Application.OpenURL("market://details?id=com.TALLETIX.TheLost");
        GameFlow.Flow.canvas_Login.canvas_Court.GameCommentBtn.SetActive(false);
        if (get)
        {
            StartCoroutine("GradePointPopup");
        }
    }

    IEnumerator GradePointPopup()
    {
        yield return new WaitForSeconds(1f);
        string stInfo = string.Format(GameFlow.GetStringTex("msgAddAppraisalPoint"), 100);
        string stBtn1 = GameFlow.GetStringTex("btnOk");

        if (GameFlow.Flow.canvas_Popup == null)
        {
            GameObject PopupObj = GameObject.Find("Canvas").GetComponent<CanvasBase>().canvas_Popup.gameObject;
            PopupObj.transform.localScale = new Vector3(2f, 2f, 1);
            PopupObj.name = PopupObj.name.Replace("(Clone)", string.Empty);
            GameFlow.Flow.canvas_Popup = PopupObj.GetComponent<Canvas_Popup>();
        }

        GameFlow.Flow.canvas_Popup.gameObject.SetActive(true);
        GameFlow.Flow.canvas_Popup.SetPopup(0, 0, stBtn1, stInfo, string.Empty, string.Empty, string.Empty);
        GameFlow.Flow.canvas_Popup.BtnMessage[0].GetComponent<Button>().onClick.RemoveAllListeners();
        GameFlow.Flow.canvas_Popup.BtnMessage[0].GetComponent<Button>().onClick.AddListener(() => Close());
    }

    /// <summary>
    /// OK handler for the shared popup, wired by Start and GradePointPopup. It refreshes the point
    /// label and hides the popup, but leaves the court window open.
    /// </summary>
    public void Close()
    {
        GamePointRefresh();
        SoundManager.Audio.SoundPlay((int)SoundManager.AudioType.SE_ONESHOT, "sfx_pop");
        GameFlow.Flow.canvas_Popup.gameObject.SetActive(false);
    }
}
