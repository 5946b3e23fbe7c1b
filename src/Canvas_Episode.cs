/*
 * Drives one episode card on the episode select screen and the popups that follow its taps.
 * SetEpisodeInfo with arguments fills the card from one row of episode data. The tap handlers
 * share the Canvas_EpisodeSelect.Canvas_EpSelect slot arrays, so a first tap on a card only marks
 * it selected and a second tap acts on it. Acting shows a coming-soon popup, opens the info panel,
 * calls the server, or asks to spend game points through the shared popup. EpisodeResult then
 * checks the point balance and either deducts it and redraws the card or shows a charge popup.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class Canvas_Episode : MonoBehaviour {

	/// <summary>
	/// Index of this card's episode in the episode data. SelectNum % 3 picks its slot among the
	/// three cards, so episodes 0, 3 and 6 share slot 0. Before popups it is copied to
	/// GameFlow.Flow.nSelect, so later callbacks know which episode they apply to.
	/// </summary>
	public int SelectNum;

	/// <summary>
	/// Set by EpisodeOpen and cleared by EpisodeResult. When it is set at a successful result, the
	/// card is marked with type 2 and redrawn; a failed result clears it without a redraw.
	/// </summary>
	public bool bEpisodeOpen   = false;
	/// <summary>
	/// Checked and cleared by EpisodeResult in the same way as bEpisodeOpen, and also cleared on
	/// failure.
	/// </summary>
	public bool bEpisodeReStart = false;


	/// <summary>
	/// The episode's data row as passed to SetEpisodeInfo. It is read by key ("no", "name", "desc",
	/// "thumb_img", "diff", "use_point", "use_repoint") and handed to the info panel.
	/// </summary>
	public Dictionary<string, object> EpisodeData = new Dictionary<string, object>();
	/// <summary>
	/// Slot 0 gets the localized "episode" label plus the episode number, slots 1 and 2 both get
	/// the name, and slot 3 gets the description.
	/// </summary>
	public Text[] TextInfo        = new Text[4];
	/// <summary>
	/// Five difficulty pips. For difficulty n, the first n On images show and the Off images at the
	/// remaining indexes show.
	/// </summary>
	public Image[] EpisodeLevelOn = new Image[5];
	public Image[] EpisodeLevelOff= new Image[5];
	public Image Epidose;
	/// <summary>
	/// Status badges chosen by the type argument of SetEpisodeInfo; this class never switches on
	/// index 2.
	/// </summary>
	public Image[] EpidoseType    = new Image[4];
	public Animator ani;//에피스톤 멈추기를 위한 애니매이션
	public GameObject SelectObj;

	public GameObject OpenAni;

	public GameObject GamePointObj;
	public Text GamePoint;

	/// <summary>
	/// 0 when the spend goes ahead and 1 when game points are short; set and read only in
	/// EpisodeResult.
	/// </summary>
	public int EpisodeResultType;//에피소드 버튼을 눌렀을떄 처리

	/// <summary>
	/// Redraws the whole card. All pips, badges, OpenAni and the point display are hidden before
	/// the chosen ones are shown, so a card reused for another episode keeps nothing from the last
	/// one.
	/// </summary>
	public void SetEpisodeInfo(Dictionary<string, object> episodeData, int type, int num, bool select){

		EpisodeData = episodeData;
		SelectNum = num;

		// Each key is read through the dictionary indexer, so a missing key throws
		// KeyNotFoundException instead of showing blank text.
		TextInfo[0].text = GameFlow.GetStringTex("episode") + episodeData["no"].ToString();

		TextInfo[1].text = episodeData["name"].ToString();
		TextInfo[2].text = episodeData["name"].ToString();
		TextInfo[3].text = episodeData["desc"].ToString();

		int NumYes = num + 1;
		string Num = string.Empty;

		if (NumYes < 10) {

			Num = "0" + NumYes;

		} else {

			Num = NumYes.ToString();
		}

		// The whole folder is loaded on each call and searched for an exact name match with
		// "thumb_img". With no match, the previous sprite stays on the card.
		Sprite[] sprites = Resources.LoadAll<Sprite>("Canvas/Epc/EpisodeImage");

		for (int i = 0; i < sprites.Length; i++) {
			if (sprites[i].name == EpisodeData ["thumb_img"].ToString ()) {

				Epidose.sprite = sprites[i];
				break;
			}
		}

		// Every pip is hidden first, so a "diff" value other than "1" to "5" falls to the default
		// case and leaves all ten hidden.
		for (int i = 0; i < 5; i++) {

			EpisodeLevelOn[i].gameObject.SetActive(false);
			EpisodeLevelOff[i].gameObject.SetActive(false);
		}

		// Example: diff "3" turns on On[0..2] and Off[3..4], which shows three filled pips and two
		// empty ones.
		switch(EpisodeData["diff"].ToString()){
		case "1":

			EpisodeLevelOn[0].gameObject.SetActive(true);
			EpisodeLevelOff[1].gameObject.SetActive(true);
			EpisodeLevelOff[2].gameObject.SetActive(true);
			EpisodeLevelOff[3].gameObject.SetActive(true);
			EpisodeLevelOff[4].gameObject.SetActive(true);
			break;

		case "2":

			EpisodeLevelOn[0].gameObject.SetActive(true);
			EpisodeLevelOn[1].gameObject.SetActive(true);
			EpisodeLevelOff[2].gameObject.SetActive(true);
			EpisodeLevelOff[3].gameObject.SetActive(true);
			EpisodeLevelOff[4].gameObject.SetActive(true);
			break;

		case "3":

			EpisodeLevelOn[0].gameObject.SetActive(true);
			EpisodeLevelOn[1].gameObject.SetActive(true);
			EpisodeLevelOn[2].gameObject.SetActive(true);
			EpisodeLevelOff[3].gameObject.SetActive(true);
			EpisodeLevelOff[4].gameObject.SetActive(true);
			break;

		case "4":

			EpisodeLevelOn[0].gameObject.SetActive(true);
			EpisodeLevelOn[1].gameObject.SetActive(true);
			EpisodeLevelOn[2].gameObject.SetActive(true);
			EpisodeLevelOn[3].gameObject.SetActive(true);
			EpisodeLevelOff[4].gameObject.SetActive(true);
			break;

		case "5":

			EpisodeLevelOn[0].gameObject.SetActive(true);
			EpisodeLevelOn[1].gameObject.SetActive(true);
			EpisodeLevelOn[2].gameObject.SetActive(true);
			EpisodeLevelOn[3].gameObject.SetActive(true);
			EpisodeLevelOn[4].gameObject.SetActive(true);
			break;


		default:
			break;

		}
		EpidoseType[0].gameObject.SetActive(false);
		EpidoseType[1].gameObject.SetActive(false);
		EpidoseType[2].gameObject.SetActive(false);
		EpidoseType[3].gameObject.SetActive(false);

		OpenAni.SetActive(false);
		GamePointObj.gameObject.SetActive(false);

		// Type 0 shows badge 0, types 1 to 3 share badge 1, and type 4 shows badge 3; any other
		// type shows no badge. EpisodeResult sets type 2 after a successful spend, which lands on
		// badge 1.
		switch (type) {
		case 0:
			EpidoseType[0].gameObject.SetActive(true);
			break;
		case 1:
		case 2:
		case 3:
			EpidoseType[1].gameObject.SetActive(true);
			break;
		case 4:
			EpidoseType[3].gameObject.SetActive(true);
			break;
		}
	}

	/// <summary>
	/// Only writes the text. SetEpisodeInfo hides GamePointObj, and this method does not show it
	/// again.
	/// </summary>
	public void SetGamePoint(int gamepoint) {
		GamePoint.text = gamepoint.ToString();
	}

	/// <summary>
	/// Tap handler with two stages. If this card's slot is not the selected one, every selected
	/// slot plays its close animation, all slots are cleared and hidden, and this slot becomes the
	/// only selected one. A tap on the already selected slot shows coming soon for episodes at or
	/// past EpisodeOpenMax; for any other episode it hides the select screen and opens the info
	/// panel for EpisodeData.
	/// </summary>
	public void SetEpisodeInfo() {
		if(Canvas_EpisodeSelect.Canvas_EpSelect.bSelect[SelectNum % 3] == false){
			for(int i = 0; i < 3; i++){
				if(Canvas_EpisodeSelect.Canvas_EpSelect.bSelect[i]){
					Canvas_EpisodeSelect.Canvas_EpSelect.episode[i].ani.Play("Epc_selani_ep_close");
				}
				Canvas_EpisodeSelect.Canvas_EpSelect.bSelect[i] = false;
				Canvas_EpisodeSelect.Canvas_EpSelect.episode[i].SelectObj.SetActive(false);
			}
			Canvas_EpisodeSelect.Canvas_EpSelect.bSelect[SelectNum % 3] = true;
			// The Animator is enabled before Play, so the open animation runs even if the Animator
			// was disabled elsewhere.
			Canvas_EpisodeSelect.Canvas_EpSelect.episode[SelectNum % 3].ani.enabled = true;
			Canvas_EpisodeSelect.Canvas_EpSelect.episode[SelectNum % 3].ani.Play("Epc_selani_ep_open");
			Canvas_EpisodeSelect.Canvas_EpSelect.episode[SelectNum % 3].SelectObj.SetActive(true);
		} else {


			// Example: with EpisodeOpenMax 4, episodes 0 to 3 open the info panel and SelectNum 4
			// shows coming soon.
			if(SelectNum >= GameFlow.Flow.EpisodeOpenMax){

				string m_Message = GameFlow.GetStringTex("msgComingSoon");
				string m_button  = GameFlow.GetStringTex("btnOk");

				// The popup is taken from CanvasBase on the object named "Canvas", scaled 3x,
				// stripped of "(Clone)" in its name and cached on GameFlow.Flow. The lookup runs
				// again only if that cache is null.
				if(GameFlow.Flow.canvas_Popup == null){
					GameObject obj = GameObject.Find("Canvas").GetComponent<CanvasBase>().canvas_Popup.gameObject;
					obj.transform.localScale = new Vector3(3, 3, 1);
					obj.name = obj.name.Replace("(Clone)", string.Empty);
					GameFlow.Flow.canvas_Popup = obj.GetComponent<Canvas_Popup>();
				}
				GameFlow.Flow.canvas_Popup.gameObject.SetActive(true);
				GameFlow.Flow.canvas_Popup.SetPopup(0, 0, m_button, m_Message, string.Empty, string.Empty, string.Empty, Canvas_Popup.OpenPopupType.Close);
				// The select screen's colliders are turned off while the popup is up.
				// EpisodeResult's success path is where this class turns them back on.
				GameFlow.Flow.canvas_EpisodeSelect.SetBoxCollider(false);
			}else{
			GameFlow.Flow.canvas_Button.SetButtonType((int)ButtonType.BACK);
			GameFlow.Flow.nSelect = SelectNum;
			GameFlow.Flow.canvas_EpisodeSelect.gameObject.SetActive(false);

			// Only on first use is the panel scaled by 2.5, renamed and moved to sibling index 2.
			// Later calls reuse the cached panel without changing those settings.
			if(GameFlow.Flow.canvas_EpisodeInfo == null){
				GameObject obj = GameObject.Find("Canvas").GetComponent<CanvasBase>().canvas_EpisodeInfo.gameObject;
				obj.transform.localScale = new Vector3(2.5f, 2.5f, 1);
				obj.name = obj.name.Replace("(Clone)", string.Empty);
				GameFlow.Flow.canvas_EpisodeInfo = obj.GetComponent<Canvas_EpisodeInfo>();
				GameFlow.Flow.canvas_EpisodeInfo.gameObject.SetActive(true);
				GameFlow.Flow.canvas_EpisodeInfo.SetEpisodeInfo(EpisodeData);
				GameFlow.Flow.canvas_EpisodeInfo.GetComponent<RectTransform>().SetSiblingIndex(2);
			} else {
				GameFlow.Flow.canvas_EpisodeInfo.gameObject.SetActive(true);
				GameFlow.Flow.canvas_EpisodeInfo.SetEpisodeInfo(EpisodeData);
			}

			// The panel copies the select screen's position and rotation, so it appears where the
			// select screen was just hidden.
			GameFlow.Flow.canvas_EpisodeInfo.transform.position = GameFlow.Flow.canvas_EpisodeSelect.transform.position;
			GameFlow.Flow.canvas_EpisodeInfo.transform.localEulerAngles = GameFlow.Flow.canvas_EpisodeSelect.transform.localEulerAngles;
			}
		}
	}

	/// <summary>
	/// Opens the info panel at once, without the select-then-confirm step, and does nothing while
	/// GameFlow.Flow.bEpisodeLoading is set. After the lazy setup, the panel is shown and filled on
	/// every path.
	/// </summary>
	public void ReSetEpisodeInfo() {

		if (GameFlow.Flow.bEpisodeLoading) {
			return;
		}
		GameFlow.Flow.canvas_Button.SetButtonType((int)ButtonType.BACK);
		GameFlow.Flow.nSelect = SelectNum;
		GameFlow.Flow.canvas_EpisodeSelect.gameObject.SetActive(false);

		if(GameFlow.Flow.canvas_EpisodeInfo == null){
			GameObject obj = GameObject.Find("Canvas").GetComponent<CanvasBase>().canvas_EpisodeInfo.gameObject;
			obj.transform.localScale = new Vector3(2.5f, 2.5f, 1);
			obj.name = obj.name.Replace("(Clone)", string.Empty);
			GameFlow.Flow.canvas_EpisodeInfo = obj.GetComponent<Canvas_EpisodeInfo>();
			GameFlow.Flow.canvas_EpisodeInfo.GetComponent<RectTransform>().SetSiblingIndex(2);
		}
		GameFlow.Flow.canvas_EpisodeInfo.gameObject.SetActive(true);
		GameFlow.Flow.canvas_EpisodeInfo.SetEpisodeInfo(EpisodeData);
		GameFlow.Flow.canvas_EpisodeInfo.transform.position = GameFlow.Flow.canvas_EpisodeSelect.transform.position;
		GameFlow.Flow.canvas_EpisodeInfo.transform.localEulerAngles = GameFlow.Flow.canvas_EpisodeSelect.transform.localEulerAngles;
	}

	/// <summary>
	/// Records the episode in nSelect and asks for confirmation with a Possible popup. The popup is
	/// placed at GameFlow.Flow.PrefabTransform and turned to yaw AimAngleY, and the next step is
	/// left to the popup's buttons.
	/// </summary>
	public void ClickEpisodeStart() {

		GameFlow.Flow.nSelect = SelectNum;
		string askmessage = GameFlow.GetStringTex("msgEpStart");
		string yestext    = GameFlow.GetStringTex("btnOk");
		string notext     = GameFlow.GetStringTex("btnCancel");

		if(GameFlow.Flow.canvas_Popup == null){
			GameObject obj = GameObject.Find("Canvas").GetComponent<CanvasBase>().canvas_Popup.gameObject;
			obj.transform.localScale = new Vector3(3, 3, 1);
			obj.name = obj.name.Replace("(Clone)", string.Empty);
			GameFlow.Flow.canvas_Popup = obj.GetComponent<Canvas_Popup>();
			GameFlow.Flow.canvas_Popup.gameObject.SetActive(true);
			GameFlow.Flow.canvas_Popup.SetPopup(1, 0, yestext, askmessage, notext, string.Empty, string.Empty, Canvas_Popup.OpenPopupType.Possible);
		}else{
			GameFlow.Flow.canvas_Popup.gameObject.SetActive(true);
			GameFlow.Flow.canvas_Popup.SetPopup(1, 0, yestext, askmessage, notext, string.Empty, string.Empty, Canvas_Popup.OpenPopupType.Possible);
		}
		GameFlow.Flow.canvas_Popup.transform.position = GameFlow.Flow.PrefabTransform.position;
		GameFlow.Flow.canvas_Popup.transform.localEulerAngles = new Vector3(0, GameFlow.Flow.AimAngleY, 0);
	}

	/// <summary>
	/// Uses the same select-then-act taps as SetEpisodeInfo. On the second tap of an open episode,
	/// with local data it only shows the "msgCompletePrevious" popup. Otherwise it passes SelectNum
	/// to the server's EpProgressClick.
	/// </summary>
	public void ClickEpisodeNoClear() {

		if (Canvas_EpisodeSelect.Canvas_EpSelect.bSelect [SelectNum % 3] == false) {
			for (int i = 0; i < 3; i++) {
				if (Canvas_EpisodeSelect.Canvas_EpSelect.bSelect[i]) {
					Canvas_EpisodeSelect.Canvas_EpSelect.episode [i].ani.Play ("Epc_selani_ep_close");
				}
				Canvas_EpisodeSelect.Canvas_EpSelect.bSelect [i] = false;
				Canvas_EpisodeSelect.Canvas_EpSelect.episode [i].SelectObj.SetActive (false);
			}
			Canvas_EpisodeSelect.Canvas_EpSelect.bSelect [SelectNum % 3] = true;
			Canvas_EpisodeSelect.Canvas_EpSelect.episode [SelectNum % 3].ani.enabled = true;
			Canvas_EpisodeSelect.Canvas_EpSelect.episode [SelectNum % 3].ani.Play ("Epc_selani_ep_open");
			Canvas_EpisodeSelect.Canvas_EpSelect.episode [SelectNum % 3].SelectObj.SetActive (true);
		} else {
			if (SelectNum >= GameFlow.Flow.EpisodeOpenMax) {
				string termsofuse = GameFlow.GetStringTex("msgComingSoon");
				string accept     = GameFlow.GetStringTex("btnOk");
				if (GameFlow.Flow.canvas_Popup == null) {
					GameObject obj = GameObject.Find ("Canvas").GetComponent <CanvasBase> ().canvas_Popup.gameObject;
					obj.transform.localScale = new Vector3 (3, 3, 1);
					obj.name = obj.name.Replace ("(Clone)", string.Empty);
					GameFlow.Flow.canvas_Popup = obj.GetComponent <Canvas_Popup> ();
				}
				GameFlow.Flow.canvas_Popup.gameObject.SetActive (true);
				GameFlow.Flow.canvas_Popup.SetPopup (0, 0, accept, termsofuse, string.Empty, string.Empty, string.Empty, Canvas_Popup.OpenPopupType.Close);
				GameFlow.Flow.canvas_EpisodeSelect.SetBoxCollider (false);
			} else {
				// bLocalData decides between a local popup and the server call here, and it guards
				// the server calls in EpisodeOpen and EpisodeReStart.
				if (GameFlow.Flow.bLocalData) {
					string askmessage = GameFlow.GetStringTex("msgCompletePrevious");
					string yestext    = GameFlow.GetStringTex("btnOk");

					if (GameFlow.Flow.canvas_Popup == null) {
						GameObject obj = GameObject.Find("Canvas").GetComponent <CanvasBase>().canvas_Popup.gameObject;
						obj.transform.localScale = new Vector3(3, 3, 1);
						obj.name = obj.name.Replace("(Clone)", string.Empty);
						GameFlow.Flow.canvas_Popup = obj.GetComponent<Canvas_Popup>();
					}
					GameFlow.Flow.canvas_Popup.gameObject.SetActive(true);
					GameFlow.Flow.canvas_Popup.SetPopup(0, 0, yestext, askmessage, string.Empty, string.Empty, string.Empty, Canvas_Popup.OpenPopupType.Close);
					GameFlow.Flow.canvas_EpisodeSelect.SetBoxCollider(false);
				} else {
					TheLostServer.Instance.EpProgressClick(SelectNum);
				}
			}
		}
	}

	/// <summary>
	/// Uses the same select-then-act taps; on the second tap of an open episode it prepares an
	/// unlock confirmation. The popup text is formatted with GameFlow.Flow.EpisodeCost.
	/// </summary>
	public void ClickEpisodeSelect() {

		if(Canvas_EpisodeSelect.Canvas_EpSelect.bSelect[SelectNum % 3] == false){
			for(int i = 0; i < 3; i++){
				if(Canvas_EpisodeSelect.Canvas_EpSelect.bSelect[i]){
					Canvas_EpisodeSelect.Canvas_EpSelect.episode[i].ani.Play("Epc_selani_ep_close");
				}
				Canvas_EpisodeSelect.Canvas_EpSelect.bSelect[i] = false;
				Canvas_EpisodeSelect.Canvas_EpSelect.episode[i].SelectObj.SetActive(false);
			}
			Canvas_EpisodeSelect.Canvas_EpSelect.bSelect[SelectNum % 3] = true;
			Canvas_EpisodeSelect.Canvas_EpSelect.episode[SelectNum % 3].ani.enabled = true;
			Canvas_EpisodeSelect.Canvas_EpSelect.episode[SelectNum % 3].ani.Play("Epc_selani_ep_open");
			Canvas_EpisodeSelect.Canvas_EpSelect.episode[SelectNum % 3].SelectObj.SetActive(true);
		} else {

			if(SelectNum >= GameFlow.Flow.EpisodeOpenMax){

				string m_Message = GameFlow.GetStringTex("msgComingSoon");
				string m_button  = GameFlow.GetStringTex("btnOk");

				if(GameFlow.Flow.canvas_Popup == null){
					GameObject obj = GameObject.Find("Canvas").GetComponent<CanvasBase>().canvas_Popup.gameObject;
					obj.transform.localScale = new Vector3(3, 3, 1);
					obj.name = obj.name.Replace("(Clone)", string.Empty);
					GameFlow.Flow.canvas_Popup = obj.GetComponent<Canvas_Popup>();
				}
				GameFlow.Flow.canvas_Popup.gameObject.SetActive(true);
				GameFlow.Flow.canvas_Popup.SetPopup(0, 0, m_button, m_Message, string.Empty, string.Empty, string.Empty, Canvas_Popup.OpenPopupType.Close);
				GameFlow.Flow.canvas_EpisodeSelect.SetBoxCollider(false);
			}else{
				string askmessage = string.Format (GameFlow.GetStringTex("msgUnlock"), GameFlow.Flow.EpisodeCost);
				string yestext    = GameFlow.GetStringTex("btnOk");
				string notext     = GameFlow.GetStringTex("btnCancel");

				// int.Parse throws on a missing or non-numeric "use_point". The value goes to
				// SpendGamePoint, which EpisodeResult compares with GamePoint.
				GameFlow.Flow.SpendGamePoint = int.Parse(EpisodeData["use_point"].ToString());
				GameFlow.Flow.nSelect = SelectNum;

				if(GameFlow.Flow.canvas_Popup == null){
					GameObject obj = GameObject.Find("Canvas").GetComponent<CanvasBase>().canvas_Popup.gameObject;
					obj.transform.localScale = new Vector3(3, 3, 1);
					obj.name = obj.name.Replace("(Clone)", string.Empty);
					GameFlow.Flow.canvas_Popup = obj.GetComponent<Canvas_Popup>();
					GameFlow.Flow.canvas_Popup.gameObject.SetActive(true);
					GameFlow.Flow.canvas_Popup.SetPopup(1, 0, yestext, askmessage, notext, string.Empty, string.Empty, Canvas_Popup.OpenPopupType.VerifictionNeed);
				}else{
					GameFlow.Flow.canvas_Popup.gameObject.SetActive(true);
					GameFlow.Flow.canvas_Popup.SetPopup(1, 0, yestext, askmessage, notext, string.Empty, string.Empty, Canvas_Popup.OpenPopupType.VerifictionNeed);
				}
				// The colliders stay off behind the VerifictionNeed popup until EpisodeResult's
				// success path turns them back on.
				GameFlow.Flow.canvas_EpisodeSelect.SetBoxCollider(false);
			}
		}
	}

	/// <summary>
	/// Marks that the next EpisodeResult should redraw this card as opened. It then hides the popup
	/// and, when not on local data, notifies the server through EpOpenClick. No points are spent
	/// here.
	/// </summary>
	public void EpisodeOpen() {

		bEpisodeOpen = true;
		Debug.LogError("코스트를 소모해 플레이가 가능하도록 만듬");

		GameFlow.Flow.canvas_Popup.gameObject.SetActive (false);
		if(!GameFlow.Flow.bLocalData){
			TheLostServer.Instance.EpOpenClick();
		}
	}

	/// <summary>
	/// Decides whether the pending spend goes ahead. Example: GamePoint 10 with SpendGamePoint 15
	/// gives type 1, while 15 against 15 gives type 0 because the check is &gt;=. The episode with
	/// ep_id "201" is forced to type 0 and is not charged further down.
	/// </summary>
	void EpisodeResult() {

		bool bAble = false;

		if(GameFlow.Flow.GamePoint >= GameFlow.Flow.SpendGamePoint){
			bAble = true;
		}
		if(bAble){
			EpisodeResultType = 0;
		}else{
			EpisodeResultType = 1;
		}

		// nSelect, not SelectNum, picks the data row here, so the check applies to the episode
		// that a tap handler last recorded.
		if (CsvLoading.Csv.EpisodeData[GameFlow.Flow.nSelect]["ep_id"].ToString() == "201") {
			EpisodeResultType = 0;
		}

		if(EpisodeResultType == 0){

			Debug.LogError("성공");

			GameFlow.Flow.canvas_Popup.gameObject.SetActive(false);
			if (CsvLoading.Csv.EpisodeData[GameFlow.Flow.nSelect]["ep_id"].ToString() != "201") {
				GameFlow.Flow.GamePoint -= GameFlow.Flow.SpendGamePoint;
			}
			// The select screen's point display is refreshed with the current balance, including
			// when nothing was deducted.
			GameFlow.Flow.canvas_EpisodeSelect.ResetGamePoint(GameFlow.Flow.GamePoint);

			GameFlow.Flow.canvas_Popup.gameObject.SetActive(false);

			if (bEpisodeReStart) {
				bEpisodeReStart = false;
				int select = GameFlow.Flow.nSelect;
				// Type 2 lands on badge 1 in SetEpisodeInfo. The card is redrawn from row
				// SelectNum of the CSV data, not from the cached EpisodeData.
				GameFlow.Flow.EpisodeType[SelectNum] = 2;
				SetEpisodeInfo(CsvLoading.Csv.EpisodeData[SelectNum],
					GameFlow.Flow.EpisodeType[SelectNum], SelectNum, true);
			}

			if(bEpisodeOpen){
				bEpisodeOpen = false;

				GameFlow.Flow.EpisodeType[SelectNum] = 2;
				SetEpisodeInfo(CsvLoading.Csv.EpisodeData[SelectNum],
					GameFlow.Flow.EpisodeType[SelectNum], SelectNum, true);
			}
			GameFlow.Flow.canvas_EpisodeSelect.SetBoxCollider(true);
			// The card in nSelect's slot is called again to redraw its info. This reuses the tap
			// handling of that card.
			GameFlow.Flow.canvas_EpisodeSelect.episode[GameFlow.Flow.nSelect % 3].SetEpisodeInfo();
			// The button bar is set to BACK after the redraw, which is the same state that opening
			// the info panel sets.
			GameFlow.Flow.canvas_Button.SetButtonType((int)ButtonType.BACK);

		}else{
			// Both flags are dropped, so a later successful result does not redraw this card for a
			// spend that did not happen.
			if(EpisodeResultType == 1){
				bEpisodeReStart = false;
				bEpisodeOpen = false;


				Debug.LogError("실패");

				GameFlow.Flow.canvas_Popup.gameObject.SetActive(false);
				string askmessage = GameFlow.GetStringTex("msgShortageCard");
				string removemessage = GameFlow.GetStringTex("msgRemoveHMD");
				string yestext    = GameFlow.GetStringTex("btnOk");
				string notext     = GameFlow.GetStringTex("btnCancel");

				if(GameFlow.Flow.canvas_Popup == null){
					GameObject obj = GameObject.Find("Canvas").GetComponent<CanvasBase>().canvas_Popup.gameObject;
					obj.transform.localScale = new Vector3(3, 3, 1);
					obj.name = obj.name.Replace("(Clone)", string.Empty);
					GameFlow.Flow.canvas_Popup = obj.GetComponent<Canvas_Popup>();
					GameFlow.Flow.canvas_Popup.gameObject.SetActive(true);
					// The popup gets the "msgRemoveHMD" text as a second message and uses the
					// Court type. Its buttons are handled by Canvas_Popup.
					GameFlow.Flow.canvas_Popup.SetPopup(1, 1, yestext, askmessage, notext, removemessage, string.Empty, Canvas_Popup.OpenPopupType.Court);
				}else{
					GameFlow.Flow.canvas_Popup.gameObject.SetActive(true);
					GameFlow.Flow.canvas_Popup.SetPopup(1, 1, yestext, askmessage, notext, removemessage, string.Empty, Canvas_Popup.OpenPopupType.Court);
				}
			}
		}

	}

	/// <summary>
	/// Sets ChargeGamePoint and clears bOffice on GameFlow.Flow, then starts loading the "Intro"
	/// scene asynchronously. The flags are set before the load call, so they already hold when the
	/// load finishes.
	/// </summary>
	public void Court() {
		GameFlow.Flow.ChargeGamePoint = true;
		GameFlow.Flow.bOffice = false;
		SceneManager.LoadSceneAsync("Intro");
	}

	/// <summary>
	/// Uses the same select-then-act taps as ClickEpisodeSelect, but for a replay. The cost comes
	/// from "use_repoint" and the message uses "msgReunlock". Episode "201" gets the "msgEp1Free"
	/// text appended, which matches EpisodeResult, where that episode is not charged.
	/// </summary>
	public void ClickEpisodeReSelect() {


		if(Canvas_EpisodeSelect.Canvas_EpSelect.bSelect[SelectNum % 3] == false){
			for(int i = 0; i < 3; i++){
				if(Canvas_EpisodeSelect.Canvas_EpSelect.bSelect[i]){
					Canvas_EpisodeSelect.Canvas_EpSelect.episode[i].ani.Play("Epc_selani_ep_close");
				}
				Canvas_EpisodeSelect.Canvas_EpSelect.bSelect[i] = false;
				Canvas_EpisodeSelect.Canvas_EpSelect.episode[i].SelectObj.SetActive(false);
			}
			Canvas_EpisodeSelect.Canvas_EpSelect.bSelect[SelectNum % 3] = true;
			Canvas_EpisodeSelect.Canvas_EpSelect.episode[SelectNum % 3].ani.enabled = true;
			Canvas_EpisodeSelect.Canvas_EpSelect.episode[SelectNum % 3].ani.Play("Epc_selani_ep_open");
			Canvas_EpisodeSelect.Canvas_EpSelect.episode[SelectNum % 3].SelectObj.SetActive(true);
		} else {

			if(SelectNum >= GameFlow.Flow.EpisodeOpenMax){

				string m_Message = GameFlow.GetStringTex("msgComingSoon");
				string m_button  = GameFlow.GetStringTex("btnOk");

				if(GameFlow.Flow.canvas_Popup == null){
					GameObject obj = GameObject.Find("Canvas").GetComponent<CanvasBase>().canvas_Popup.gameObject;
					obj.transform.localScale = new Vector3(3, 3, 1);
					obj.name = obj.name.Replace("(Clone)", string.Empty);
					GameFlow.Flow.canvas_Popup = obj.GetComponent<Canvas_Popup>();
				}
				GameFlow.Flow.canvas_Popup.gameObject.SetActive(true);
				GameFlow.Flow.canvas_Popup.SetPopup(0, 0, m_button, m_Message, string.Empty, string.Empty, string.Empty, Canvas_Popup.OpenPopupType.Close);
				GameFlow.Flow.canvas_EpisodeSelect.SetBoxCollider(false);
			}else{

				string askmessage = string.Format (GameFlow.GetStringTex("msgReunlock"), GameFlow.Flow.EpisodeCost);

				// Row SelectNum of the CSV data is checked here, while the cost below is read from
				// the cached EpisodeData.
				if(CsvLoading.Csv.EpisodeData[SelectNum]["ep_id"].ToString() == "201"){
					askmessage += GameFlow.GetStringTex("msgEp1Free");
				}
				string yestext    = GameFlow.GetStringTex("btnOk");
				string notext     = GameFlow.GetStringTex("btnCancel");

				GameFlow.Flow.SpendGamePoint = int.Parse(EpisodeData["use_repoint"].ToString());
				GameFlow.Flow.nSelect = SelectNum;

				if(GameFlow.Flow.canvas_Popup == null){
					GameObject obj = GameObject.Find("Canvas").GetComponent<CanvasBase>().canvas_Popup.gameObject;
					obj.transform.localScale = new Vector3(3, 3, 1);
					obj.name = obj.name.Replace("(Clone)", string.Empty);
					GameFlow.Flow.canvas_Popup = obj.GetComponent<Canvas_Popup>();
					GameFlow.Flow.canvas_Popup.gameObject.SetActive(true);
					GameFlow.Flow.canvas_Popup.SetPopup(1, 0, yestext, askmessage, notext, string.Empty, string.Empty, Canvas_Popup.OpenPopupType.ReinvestigatioNeed);
				}else{
					GameFlow.Flow.canvas_Popup.gameObject.SetActive(true);
					GameFlow.Flow.canvas_Popup.SetPopup(1, 0, yestext, askmessage, notext, string.Empty, string.Empty, Canvas_Popup.OpenPopupType.ReinvestigatioNeed);
				}
				GameFlow.Flow.canvas_EpisodeSelect.SetBoxCollider(false);
			}
		}

	}

	/// <summary>
	/// Asks the server for progress on the episode stored in nSelect, the value that the tap
	/// handlers record. With local data it does nothing.
	/// </summary>
	public void EpisodeReStart() {
		if(!GameFlow.Flow.bLocalData){
			TheLostServer.Instance.EpProgressClick(GameFlow.Flow.nSelect);
		}
	}
}
