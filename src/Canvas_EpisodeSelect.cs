/*
 * Runs a three-slot episode picker. It pages through the CSV episode list three at a time, fills
 * each Canvas_Episode slot, and marks the slot holding GameFlow.Flow.NowPlayEpisode as selected.
 * SetEpisode opens the board, then a coroutine places the shared Canvas_Button and plays the open
 * animation on the selected slot. ReSetEpisode does the same page setup but restores the selection
 * from bSelect. ClickPageUp and ClickPageDown clear every slot's flags before they move SelectPage
 * and refill the slots.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class Canvas_EpisodeSelect : MonoBehaviour {
	
	public Text Point;
	public Animator ani;
	public GameObject CoinAni = null;
	/// <summary>
	/// Both labels get the same localized title in Start.
	/// </summary>
	public Text[] Titletext = new Text[2];
	/// <summary>
	/// SetBoxCollider switches these objects' BoxColliders on and off together, so each one needs a
	/// BoxCollider.
	/// </summary>
	public GameObject[] EpisodeColliderObj = new GameObject[3];
	public GameObject[] EpisodeSelectBtn = new GameObject[3];
	/// <summary>
	/// Paging clears all three entries and sets only the playing episode's slot. It does this
	/// through GameFlow.Flow.canvas_EpisodeSelect, which need not be this instance.
	/// </summary>
	public bool[] EpisodeSelectCheck = new bool[3];
	public Canvas_Episode[] episode = new Canvas_Episode[3];
	/// <summary>
	/// Zero-based page index. A slot index is the episode index minus SelectPage*3. SetEpisode and
	/// ReSetEpisode overwrite the initial 1.
	/// </summary>
	public int SelectPage = 1;
	/// <summary>
	/// [0] is the previous-page arrow, shown on any page but 0. [1] is the next-page arrow, shown
	/// only when episodes lie beyond the current page.
	/// </summary>
	public GameObject[] MoveObj = new GameObject[2];
	/// <summary>
	/// Per-slot selection flags. ReEpisodeSeletcBase replays the open animation from them, and
	/// paging clears them.
	/// </summary>
	public bool[] bSelect = new bool[3];
	
	
	/// <summary>
	/// The first of Start, SetEpisode, ReSetEpisode or the accessor to find this null sets it.
	/// Later instances leave it unchanged.
	/// </summary>
	private static Canvas_EpisodeSelect Canvas_epSelect = null;
	
	/// <summary>
	/// Lazy accessor. With no board registered yet by Start or SetEpisode, it creates an object
	/// with a new component and keeps that one.
	/// </summary>
	public static Canvas_EpisodeSelect Canvas_EpSelect
	{
		
		get
		{
			if(null == Canvas_epSelect){
				
				GameObject GameObj = new GameObject("EpisodeSelect_Canvas", typeof(Canvas_EpisodeSelect));
				// The new component has none of its inspector references assigned.
				Canvas_epSelect = GameObj.GetComponent<Canvas_EpisodeSelect>();
			}
			
			return Canvas_epSelect;
		}
	}
	
	
	void Start () {
		
		// Only the first instance to start registers itself.
		if(null == Canvas_epSelect){
			
			Canvas_epSelect = this;
			
		}
		
		// 타이틀 텍스팅
		Titletext[0].text = GameFlow.GetStringTex("titleSelectEpisode");
		Titletext[1].text = GameFlow.GetStringTex("titleSelectEpisode");
		
		}
	
	// 땡구 숫자 재정비
	public void ResetGamePoint(int point)
	{
		// The text is the number followed by the localized point label. For example, 120 shows
		// "120" and then that label.
		Point.text = point.ToString() + GameFlow.GetStringTex("point");	}
	
	// 에피소드 셋팅
	public void SetEpisode(){
		
		// Slot animators stay off while the board animation plays. EpisodeSeletcBase turns on only
		// the selected slot's animator half a second later.
		episode[0].ani.enabled = false;
		episode[1].ani.enabled = false;
		episode[2].ani.enabled = false;
		
		ani.enabled = true;
		ani.Play("Epc_selani_01", -1);
		if(null == Canvas_epSelect)
			Canvas_epSelect = this;
		
		if(Point != null){
			Point.text = GameFlow.Flow.GamePoint.ToString()+GameFlow.GetStringTex("point");	
		}
		
		SetBoxCollider(true);
		
		// 페이지 결정
		int page =0;
		
		if(GameFlow.Flow.NowPlayEpisode != 0){
			
			// Integer division picks the page that holds the playing episode. For example, episode
			// 7 gives page 2 and slot 1. Episode 0 gives page 0 either way.
			page = GameFlow.Flow.NowPlayEpisode / 3;
			
		}
		
		SelectPage = page;
		
		// The loop covers absolute indices page*3 to page*3+2; page 2 fills slots 0, 1 and 2 with
		// episodes 6, 7 and 8. Each slot gets its CSV row, its EpisodeType entry and its absolute
		// index. Slots past the end of EpisodeData are hidden.
		for(int i =0 + SelectPage*3 ; i < 3+SelectPage*3;i++ ) {
			
			int index = i-SelectPage*3;
			
			if(CsvLoading.Csv.EpisodeData.Count > i) {
				
				episode[index].gameObject.SetActive(true);
				
				episode[index].SetEpisodeInfo(CsvLoading.Csv.EpisodeData[i],GameFlow.Flow.EpisodeType[i],i,true);
				
			} else{
				
				episode[index].gameObject.SetActive(false);
				
			}
			
		}
		
		MoveObj[0].SetActive(SelectPage != 0);
		MoveObj[1].SetActive(false);
		
		// With 7 episodes, page 1 ends at index 5 and 7 > 6 shows the next arrow. Page 2 fails 7 >
		// 9, so the arrow stays hidden.
		if(CsvLoading.Csv.EpisodeData.Count > SelectPage * 3 +3){
			
			MoveObj[1].SetActive(true);
			
		}
		
		// Tutorial step 1 runs alongside the board opening, only until Tutorial[1] is set.
		if(GameFlow.Flow.Tutorial[1]==false){
			
			StartCoroutine("TutorialCheck");
		}
		
		// StartCoroutine by string finds the method at runtime, so renaming the method breaks this
		// without a compile error.
		StartCoroutine("EpisodeSeletcBase");
		
		
	}
	
	// 에피소드 셋팅
	public void ReSetEpisode(){
		
		// Same page setup as SetEpisode, but it runs no tutorial and ends in ReEpisodeSeletcBase.
		// That coroutine reuses the existing bSelect flags instead of deriving the slot, and it
		// does not move Canvas_Button.
		episode[0].ani.enabled = false;
		episode[1].ani.enabled = false;
		episode[2].ani.enabled = false;
		
		ani.enabled = true;
		ani.Play("Epc_selani_01", -1);
		if(null == Canvas_epSelect)
			Canvas_epSelect = this;
		
		if(Point != null){
			Point.text = GameFlow.Flow.GamePoint.ToString()+GameFlow.GetStringTex("point");	
		}
		
		SetBoxCollider(true);
		
		// 페이지 결정
		int page =0;
		
		if(GameFlow.Flow.NowPlayEpisode != 0){
			
			page = GameFlow.Flow.NowPlayEpisode / 3;
			
		}
		
		SelectPage = page;
		
		for(int i =0 + SelectPage*3 ; i < 3+SelectPage*3;i++ ) {
			
			int index = i-SelectPage*3;
			
			if(CsvLoading.Csv.EpisodeData.Count > i) {
				
				episode[index].gameObject.SetActive(true);
				
				episode[index].SetEpisodeInfo(CsvLoading.Csv.EpisodeData[i],GameFlow.Flow.EpisodeType[i],i,true);
				
			} else{
				
				episode[index].gameObject.SetActive(false);
				
			}
			
		}
		
		MoveObj[0].SetActive(SelectPage != 0);
		MoveObj[1].SetActive(false);
		
		if(CsvLoading.Csv.EpisodeData.Count > SelectPage * 3 +3){
			
			MoveObj[1].SetActive(true);
			
		}
		
		StartCoroutine("ReEpisodeSeletcBase");
		
		
	}
	
	// 에피소드 선 및 필요 정보 셋팅
	IEnumerator EpisodeSeletcBase()
	{
		
		// Canvas_Button is fetched once from CanvasBase on the object named "Canvas". It is scaled
		// by 3, has "(Clone)" stripped from its name, is registered on GameFlow and is moved to
		// sibling index 1. Later calls reuse it.
		if(null == GameFlow.Flow.canvas_Button)
		{
			
			GameObject ButtonObj =  GameObject.Find("Canvas").GetComponent<CanvasBase>().canvas_Button.gameObject;
			
			ButtonObj.transform.localScale = new Vector3(3f,3f,3f);
			
			ButtonObj.name = ButtonObj.name.Replace("(Clone)", string.Empty);
			
			GameFlow.Flow.canvas_Button = ButtonObj.GetComponent<Canvas_Button>();
			
			GameFlow.Flow.canvas_Button.GetComponent<RectTransform>().SetSiblingIndex(1);
			
		}
		
		// Every call places the button at gvrMain.TempBtnObj and turns it about Y to AimAngleY.
		GameFlow.Flow.canvas_Button.transform.position = GameFlow.Flow.gvrMain.TempBtnObj.transform.position;
		GameFlow.Flow.canvas_Button.transform.localEulerAngles = new Vector3(0,GameFlow.Flow.AimAngleY,0);
		
		// The board animator runs for half a second before it is switched off.
		yield return new WaitForSeconds(0.5f);
		
		ani.enabled = false;
		
		// This equals NowPlayEpisode mod 3, for example 7 - 2*3 = 1. Only that flag is set; the
		// others keep their values.
		int temp = GameFlow.Flow.NowPlayEpisode - SelectPage*3;
		
		bSelect[temp] = true;
		episode[temp].ani.enabled = true;
		episode[temp].ani.Play("Epc_selani_ep_open", -1);
		
		episode[temp].SelectObj.SetActive(true);
		
		GameFlow.Flow.canvas_Button.gameObject.SetActive(true);
		GameFlow.Flow.canvas_Button.SetButtonType(2);
		
	}
	
	// 에피소드 선 및 필요 정보 셋팅
	IEnumerator ReEpisodeSeletcBase()
	{
		
		
		yield return new WaitForSeconds(0.5f);
		
		ani.enabled = false;
		
		// Flags and slots are read from GameFlow.Flow.canvas_EpisodeSelect, not from this
		// instance's fields.
		for(int i=0;i<3;i++){
			
			if(GameFlow.Flow.canvas_EpisodeSelect.bSelect[i] == true){
				
				GameFlow.Flow.canvas_EpisodeSelect.episode[i].ani.enabled = true;
				GameFlow.Flow.canvas_EpisodeSelect.episode[i].ani.Play("Epc_selani_ep_open", -1);
			
			GameFlow.Flow.canvas_EpisodeSelect.episode[i].SelectObj.SetActive(true);
				
			}
			
		}
		
		GameFlow.Flow.PressObject.GetComponent<Animator>().Play("gamemenu_nomal_ani",-1);
		
		// This coroutine never creates canvas_Button, so an earlier EpisodeSeletcBase must already
		// have set it.
		GameFlow.Flow.canvas_Button.SetButtonType(2);
		
		
	}
	
	// 튜토리얼 날리기
	IEnumerator TutorialCheck()
	{
		// After one second, tutorial row 1's dialogue goes to the Navigation component. gvrMain is
		// looked up from "Gvr" if it is not set yet.
		yield return new WaitForSeconds(1f);
		
		
		if(null == GameFlow.Flow.gvrMain)
			GameFlow.Flow.gvrMain = GameObject.Find("Gvr").GetComponent<GvrMain>();
		
		GameFlow.Flow.gvrMain.Navigation.GetComponent<Navigation>().SetTutorialInfo(CsvLoading.Csv.TutorialData[1]["dialogue"].ToString(),1);
		// The voice line plays on channel 4 only when VoiceSound is 0. PlayerPrefs.GetInt also
		// returns 0 for a missing key.
		if(PlayerPrefs.GetInt("VoiceSound") == 0){
			SoundManager.Audio.SoundOn(4);
			SoundManager.Audio.SoundPlay(4,CsvLoading.Csv.TutorialData[1]["sfx"].ToString(),false);
		}
		
		
	}
	
	
	// 보이즈 컬라이더 세팅
	public void SetBoxCollider(bool active)
	{
		for(int i=0;i<3;i++){
			
			EpisodeColliderObj[i].GetComponent<BoxCollider>().enabled = active;
			
			
		} 
		
	}
	
		// 다음 페이지
	public void ClickPageUp()
	{
		
		// This moves forward only if episodes exist past this page. With 7 episodes on page 1, 6 <
		// 7 allows page 2.
		if(SelectPage*3 + 3 < CsvLoading.Csv.EpisodeData.Count){
			
			// All three slots close and lose their flags before refilling. The selection comes
			// back only if the playing episode is on the new page.
			for(int i =0 ; i < 3;i++) {
				
				GameFlow.Flow.canvas_EpisodeSelect.EpisodeSelectCheck[i] = false;
				episode[i].ani.Play("Epc_selani_ep_close", -1);
				
				episode[i].SelectObj.SetActive(false);
				
				bSelect[i] = false;
			}
			
			SelectPage++;
			
			for(int i =0 + SelectPage*3 ; i < 3+SelectPage*3;i++ ) {
				
				int index = i-SelectPage*3;
				
				if(CsvLoading.Csv.EpisodeData.Count > i) {
					
					episode[index].gameObject.SetActive(true);
					
					episode[index].SetEpisodeInfo(CsvLoading.Csv.EpisodeData[i],GameFlow.Flow.EpisodeType[i],i,true);
					
					// The slot whose absolute index is the playing episode gets the open
					// animation, its SelectObj and both flags.
					if( i == GameFlow.Flow.NowPlayEpisode){
						
						episode[index].ani.enabled = true;
						GameFlow.Flow.canvas_EpisodeSelect.EpisodeSelectCheck[index] = true;
						
						episode[index].ani.Play("Epc_selani_ep_open", -1);
						
						episode[index].SelectObj.SetActive(true);		
						
						bSelect[index] =true;
					}
					
				} else{
					
					// An empty slot's animator is disabled before the slot is hidden.
					episode[index].ani.enabled = false;
					episode[index].gameObject.SetActive(false);
					
				}
				
			}
			
			if(SelectPage==0){
				MoveObj[0].SetActive(false);
			} else{
				MoveObj[0].SetActive(true);
			}
			
			if(CsvLoading.Csv.EpisodeData.Count > SelectPage * 3 +3){
				
				MoveObj[1].SetActive(true);
				
			} else{
				MoveObj[1].SetActive(false);
			}
			
		}
		
		
	}
	
	// 이전 페이지
	public void ClickPageDown()
	{
		
		// Page 0 has no previous page, so the call does nothing there. Otherwise it mirrors
		// ClickPageUp one page back.
		if(SelectPage != 0){
			
			for(int i =0 ; i < 3;i++) {
				
				GameFlow.Flow.canvas_EpisodeSelect.EpisodeSelectCheck[i] = false;
				episode[i].ani.Play("Epc_selani_ep_close", -1);
				
				episode[i].SelectObj.SetActive(false);
				
				bSelect[i] = false;
			}
			
			
			SelectPage--;
			
			for(int i =0 + SelectPage*3 ; i < 3+SelectPage*3;i++ ) {
				
				int index = i-SelectPage*3;
				
				if(CsvLoading.Csv.EpisodeData.Count > i) {
					
					episode[index].gameObject.SetActive(true);
					
					episode[index].SetEpisodeInfo(CsvLoading.Csv.EpisodeData[i],GameFlow.Flow.EpisodeType[i],i,true);
					
					if( i == GameFlow.Flow.NowPlayEpisode){
						
						episode[index].ani.enabled = true;
						GameFlow.Flow.canvas_EpisodeSelect.EpisodeSelectCheck[index] = true;
					episode[index].ani.Play("Epc_selani_ep_open", -1);
						
					episode[index].SelectObj.SetActive(true);
						
						bSelect[index] =true;
					}
					
				} else{
					
					episode[index].ani.enabled = false;
					episode[index].gameObject.SetActive(false);
					
				}
				
			}
			
			if(SelectPage==0){
				MoveObj[0].SetActive(false);
			} else{
				MoveObj[0].SetActive(true);
			}
			
			// The next arrow is recomputed for the new page by the same rule as in SetEpisode.
			if(CsvLoading.Csv.EpisodeData.Count > SelectPage * 3 +3){
				
				MoveObj[1].SetActive(true);
				
			} else{
				MoveObj[1].SetActive(false);
			}
			
			
		}
		
		
	}
	
	public void SetEpisodeCost()
	{
		// The slot is Episode mod 3, so Episode 5 updates slot 2. This assumes that episode is on
		// the page shown now.
		episode[GameFlow.Flow.Episode % 3].SetGamePoint(GameFlow.Flow.EpisodeCost);
	}
	
}
