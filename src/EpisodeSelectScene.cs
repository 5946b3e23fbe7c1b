/*
 * Sets up the select scene at load. It makes sure a SoundResources object exists, then BaseSet
 * either starts a GPGS login or, with local data, goes through StartSceneBlink to StartScene.
 * StartScene starts the select music, sets the EpisodeSelect state and hides leftover canvases by
 * name. When GameFlow.Flow.bOffice is already set, it enters the office at once. StartOffice shows
 * the office, then either begins the first tutorial or shows the home button and highlights the
 * computer. Flags such as bOffice and blogostart live on GameFlow.Flow and outlast the scene.
 */
using UnityEngine;
using System.Collections;

public class EpisodeSelectScene : MonoBehaviour {

	public GameObject ParentObj;
	public GameObject AimSetObj;
	public GameObject OfficeObj;
	
	public GameObject obj = null;
	
	public GameObject BaseObj;
	
	public Collider[] colliderObj = new Collider[4];
	
	// Use this for initialization
	void Start () {
	
       // A missing SoundResources is instantiated and has "(Clone)" stripped, so later
       // Find("SoundResources") calls match it. Otherwise the existing object is kept in obj.
       if((GameObject.Find("SoundResources") == null || obj == null )){
			
			if(GameObject.Find("SoundResources") == null){
				
				GameObject soundObj = Instantiate(Resources.Load("Prefabs/SoundResources",typeof(GameObject))) as GameObject;
				soundObj.name = soundObj.name.Replace("(Clone)", string.Empty);
				
				obj = soundObj;
				
			}
			else if(obj == null)
			{
				obj = GameObject.Find("SoundResources");
			}
			
		}
		
		
		
		StartCoroutine("BaseSet");
		
	}
	
	// 기본 세팅 GPGS로그인 후 세팅
	IEnumerator BaseSet()
	{
		
		yield return new WaitForSeconds(0.1f);
		
		if(GameFlow.Flow.bLocalData == false){
			GPGSManager.Instance.InitializeGPGS();
			
		}
		GameFlow.Flow.gvrMain.logostartplane.SetActive(true);
		
		// The logo canvas is fetched once from CanvasBase on "Canvas", scaled to 1.5, 1.5, 1 and
		// registered on GameFlow.
		if(null == GameFlow.Flow.canvas_logostart)
		{
			
			GameObject LogoStartObj =  GameObject.Find("Canvas").GetComponent<CanvasBase>().canvas_logostart.gameObject;
			
			LogoStartObj.transform.localScale = new Vector3(1.5f,1.5f,1f);
			
			LogoStartObj.name = LogoStartObj.name.Replace("(Clone)", string.Empty);
			
			GameFlow.Flow.canvas_logostart = LogoStartObj.GetComponent<Canvas_LogoStart>();
			
		}
		
		// The logo plays on the first visit and after a trip to the Intro (bOffice false); a return
		// from an episode goes straight to the office.
		if(GameFlow.Flow.blogostart == false || GameFlow.Flow.bOffice == false)
		{
			GameFlow.Flow.canvas_logostart.gameObject.SetActive(true);
			
			GameFlow.Flow.blogostart = true;
			
		} else{
			GameFlow.Flow.gvrMain.logostartplane.SetActive(false);
		}
		
		
		// Logo colliders start off. Only the local-data path, in StartSceneBlink, turns them back
		// on.
		GameFlow.Flow.canvas_logostart.ColliderObj[0].enabled = false;
		GameFlow.Flow.canvas_logostart.ColliderObj[1].enabled = false;
		GameFlow.Flow.canvas_logostart.ColliderObj[2].enabled = false;
		
		//로컬 데이터 여부에 따라 분기태우기
		if(GameFlow.Flow.bLocalData == false){
			StartCoroutine("GpgsLogin");
		} else {
			StartCoroutine("StartSceneBlink");
		}
	}

	IEnumerator GpgsLogin()
	{
		// A zero-second wait still defers the login to a later frame.
		yield return new WaitForSeconds(0f);
		Debug.LogError("GpgsLogin");
		GPGSManager.Instance.LoginGPGS();
	}
	
	IEnumerator StartSceneBlink()
	{
		
		yield return new WaitForSeconds(0f);
		
		GameFlow.Flow.canvas_logostart.ColliderObj[0].enabled = true;
		GameFlow.Flow.canvas_logostart.ColliderObj[1].enabled = true;
		GameFlow.Flow.canvas_logostart.ColliderObj[2].enabled = true;
		
			StartScene();
		
	}
	public void StartScene()
	{
		BaseObj.SetActive(true);
		
		
		
		//인터넷이 안 붙어 있으면 로컬 데이터로 진행
		if(GameFlow.Flow.bLocalData == true){
			LocalData.Instance.SetLocalData();
		}

		GameFlow.Flow.bEpisodeLoading = false;
		
		if(SoundManager.Audio != null){
			
			// This pauses channel 2 and loops the select BGM on channel 1.
			SoundManager.Audio.SoundPause(2);
			SoundManager.Audio.SoundPlay(1,"bgm_select",true);
		
		}
		//오피스씬으로 관찰하면서 이전상태가 에피스드 선택창이었으면 상단 캔버스 버튼 없애준다
		GameFlow.Flow.SetGameState(GameFlow.GameFlowState.EpisodeSelect);
		
		// PrefabTransform refers to AimSetObj's own transform, not a copy of its position.
		GameFlow.Flow.PrefabTransform = AimSetObj.transform;
		
		GameFlow.Flow.PrefabTransform.position = AimSetObj.transform.position;
		
		// GameObject.Find returns only active objects, so canvases that are already inactive are
		// skipped.
		if(GameObject.Find("canvas_EpisodeSelect_s") != null){
			
			GameObject.Find("canvas_EpisodeSelect_s").SetActive(false);
			
		}
		
		if(GameObject.Find("canvas_EpisodeInfo_s") != null){
			
			
			GameObject.Find("canvas_EpisodeInfo_s").SetActive(false);
			
		}
		
		if(GameObject.Find("canvas_main") != null){
			
			GameObject.Find("canvas_main").SetActive(false);
			
		}
				
		if(GameObject.Find("canvas_Popup_2") != null){
			
			
			GameObject.Find("canvas_Popup_2").SetActive(false);
			
		}
		
		if(GameObject.Find("canvas_HomeBtn") != null){
			
			
			GameObject.Find("canvas_HomeBtn").SetActive(false);
			
		}
		
		if(GameObject.Find("canvas_Option_2") != null){
			
			
			GameObject.Find("canvas_Option_2").SetActive(false);
			
		}
		
		if(GameObject.Find("canvas_Popup_s") != null){
			
			
			GameObject.Find("canvas_Popup_s").SetActive(false);
			
		}
		
		if(GameObject.Find("canvas_Start") != null){
			
			GameObject.Find("canvas_Start").SetActive(false);
			
		}
		
		// bOffice is set by StartOffice and persists on GameFlow, so a return to this scene enters
		// the office directly.
		if(GameFlow.Flow.bOffice == true){
			if(GameObject.Find("canvas_Start") != null){
				
				GameObject.Find("canvas_Start").SetActive(false);
				
			}
			
			// EpisodeSelectSceneObj is found by name, and StartOffice runs on its component before
			// the tutorial row 7 setup below.
			GameObject.Find("EpisodeSelectSceneObj").GetComponent<EpisodeSelectScene>().StartOffice();
			
			
			if(GameFlow.Flow.EpisodeOpenTutorial == true){
				
				
				if(null == GameFlow.Flow.gvrMain)
					GameFlow.Flow.gvrMain = GameObject.Find("Gvr").GetComponent<GvrMain>();
				
				GameFlow.Flow.gvrMain.Navigation.GetComponent<Navigation>().SetTutorialInfo(CsvLoading.Csv.TutorialData[7]["dialogue"].ToString(),7);
				if(PlayerPrefs.GetInt("VoiceSound") == 0){
					SoundManager.Audio.SoundOn(4);
					SoundManager.Audio.SoundPlay(4,CsvLoading.Csv.TutorialData[7]["sfx"].ToString(),false);
				}
	
				GameFlow.Flow.gvrMain.Navigation.GetComponent<Navigation>().bNarration = true;			
				
				
			}
			
		}
		
	}
	
	// 오피스씬 들어왔을때 StartOffice
	public void StartOffice()
	{
		
		// Only colliderObj[3] is enabled here.
		OfficeObj.SetActive(true);
		
		GameFlow.Flow.bOffice = true;
		
		colliderObj[3].enabled = true;
		
		// With Tutorial[0] unset, the monitor guide, narration and arrow show now, and
		// TutorialCheck adds tutorial row 0 a second later.
		if(GameFlow.Flow.Tutorial[0] == false){
			
			if(null == GameFlow.Flow.gvrMain)
				GameFlow.Flow.gvrMain = GameObject.Find("Gvr").GetComponent<GvrMain>();
			
			GameFlow.Flow.gvrMain.Navigation.GetComponent<Navigation>().SetInfo(GameFlow.GetStringTex("guideMonitorTit"),GameFlow.GetStringTex("guideMonitorDesc"),string.Empty);
			
			GameFlow.Flow.gvrMain.Navigation.GetComponent<Navigation>().bNarration = true;
			
			GameFlow.Flow.AimManager.ArrowActive(true, null);
			
			StartCoroutine("TutorialCheck");
			
			
		} else{
			
			if(GameFlow.Flow.EpisodeOpenTutorial == true){
				
				
				if(null == GameFlow.Flow.gvrMain)
					GameFlow.Flow.gvrMain = GameObject.Find("Gvr").GetComponent<GvrMain>();
				
				GameFlow.Flow.gvrMain.Navigation.GetComponent<Navigation>().SetTutorialInfo(CsvLoading.Csv.TutorialData[7]["dialogue"].ToString(),7);
				if(PlayerPrefs.GetInt("VoiceSound") == 0){
					SoundManager.Audio.SoundOn(4);
					SoundManager.Audio.SoundPlay(4,CsvLoading.Csv.TutorialData[7]["sfx"].ToString(),false);
				}
				
				GameFlow.Flow.gvrMain.Navigation.GetComponent<Navigation>().bNarration = true;			
				
				
				
				
			} else{
				
				// The home button canvas is created lazily like Canvas_Button: scaled by 3,
				// "(Clone)" stripped, sibling index 1. It is then placed at the "HomeBtn" object
				// with zero rotation.
				if(null == GameFlow.Flow.canvas_HomeBtn)
				{
					
					
					GameObject ButtonObj =  GameObject.Find("Canvas").GetComponent<CanvasBase>().canvas_HomeBtn.gameObject;
					
					ButtonObj.transform.localScale = new Vector3(3f,3f,3f);
					
					ButtonObj.name = ButtonObj.name.Replace("(Clone)", string.Empty);
					
					GameFlow.Flow.canvas_HomeBtn = ButtonObj.GetComponent<Canvas_HomeBtn>();
					
					GameFlow.Flow.canvas_HomeBtn.GetComponent<RectTransform>().SetSiblingIndex(1);
					
				}
				
				GameFlow.Flow.canvas_HomeBtn.gameObject.SetActive(true);
				GameFlow.Flow.canvas_HomeBtn.transform.position = GameObject.Find("HomeBtn").transform.position;
				GameFlow.Flow.canvas_HomeBtn.transform.localEulerAngles = new Vector3(0,0,0);
				
				
			}
			
			// Tutorial[0] is already true in this branch, so the computer outline and arrow always
			// apply here. outlineControl is added to GameFlow's object on first need.
			if(GameFlow.Flow.Tutorial[0] == true){
				
				if(null == GameFlow.Flow.outlineControl)
					GameFlow.Flow.outlineControl = GameFlow.Flow.gameObject.AddComponent<OutlineController>();
				
				GameFlow.Flow.outlineControl.PressObject(GameObject.Find("ComputerCollider"));
				GameFlow.Flow.AimManager.ArrowActive(true, null);

			}
			
			
		}
		
	}
	
		// 튜토리얼 날리기
	IEnumerator TutorialCheck()
	{
		yield return new WaitForSeconds(1f);
		
		// Tutorial[0] is read again after the wait. If still unset, row 0's dialogue and voice
		// play; otherwise the home button is set up as in StartOffice.
		if(GameFlow.Flow.Tutorial[0] == false){
			
			GameFlow.Flow.gvrMain.Navigation.GetComponent<Navigation>().SetTutorialInfo(CsvLoading.Csv.TutorialData[0]["dialogue"].ToString(),0);
			
			if(PlayerPrefs.GetInt("VoiceSound") == 0){
				SoundManager.Audio.SoundOn(4);
				SoundManager.Audio.SoundPlay(4,CsvLoading.Csv.TutorialData[0]["sfx"].ToString(),false);
			}
			
			
			
		} else{
			
			if(null == GameFlow.Flow.canvas_HomeBtn)
			{
				
				
				 GameObject ButtonObj =  GameObject.Find("Canvas").GetComponent<CanvasBase>().canvas_HomeBtn.gameObject;
				
				ButtonObj.transform.localScale = new Vector3(3f,3f,3f);
				
				ButtonObj.name = ButtonObj.name.Replace("(Clone)", string.Empty);
				
				GameFlow.Flow.canvas_HomeBtn = ButtonObj.GetComponent<Canvas_HomeBtn>();
				
				GameFlow.Flow.canvas_HomeBtn.GetComponent<RectTransform>().SetSiblingIndex(1);
				
				
			}
			
			GameFlow.Flow.canvas_HomeBtn.gameObject.SetActive(true);
			
			GameFlow.Flow.canvas_HomeBtn.transform.position = GameObject.Find("HomeBtn").transform.position;
			GameFlow.Flow.canvas_HomeBtn.transform.localEulerAngles = new Vector3(0,0,0);
			
			
		}
		
		
	}
	
}
