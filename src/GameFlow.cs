/*
 * Central game-state singleton for a Cardboard VR detective game. It tracks the top-level flow
 * state, the in-episode sub-state, progress counters and per-episode evidence tables, and holds
 * cached references to the UI canvases. Start registers the instance, marks it persistent across
 * scene loads, and finds or spawns the Gvr rig and reticle. Each Update then refreshes the
 * head-relative placement anchors. When InGame is entered with bGameEnd set, Update loads the
 * selected episode's evidence and suspect data from CsvLoading and shows the in-game menu.
 * Loading, LoginGPGS or LocalData and the Set* methods drive login and progress from outside.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class GameFlow : MonoBehaviour {

	public enum GameFlowState
	{
		None,
		OutGame,
		EpisodeSelect,
		InGame,
		EpisodeSelectTitle
	}
	/// <summary>
	/// Changed only through SetGameState; Update's anchor refresh runs in every state except
	/// OutGame, and episode setup runs only in InGame.
	/// </summary>
	public GameFlowState CurrentGameState;
	
	public int nStart;
	public bool bGameEnd = true;
	public enum InGameState
	{
		Base,
		EvidenceSearch,
		EvidenceSearchOn,
		Evidence,
		PointOut,
		Arrest,
	}
	public InGameState CurrentInGameState;
	
	public enum GamePointUse
	{
		UnityAds,
		Shop,
		FirstEpisodeClear,
		FirstShopOpen,
		EpisodeOpen,
		EpisodeReStart,
		RePointOut,
	}
	public GamePointUse CurrentGamePoint;

	public int ShopItemCount;

	public enum WayPoint
	{
		Base,
		One,
		Two,
		Three,
		Four,
		Five,
		Six
	}
	public WayPoint CurrentWayPoint;
	public int nPoint = 1;
	public int nEnd = 2;
	public float dist = 0.4f;
	
	public Canvas_Popup canvas_Popup;
	public Canvas_Logo canvas_Logo;
	public Canvas_Login canvas_Login;
	public Canvas_Option canvas_Option;
	public Canvas_OutGame canvas_OutGame;
	public Canvas_Loading canvas_Loading;
	public Canvas_EpisodeSelect canvas_EpisodeSelect;
	public Canvas_EpisodeInfo canvas_EpisodeInfo;
	public Canvas_InGameMenu canvas_InGameMenu;
	public Canvas_Arrest canvas_Arrest;
	public Canvas_EvidencePopup canvas_EvidencePopup;
	public Canvas_EvidenceInfoPopup canvas_EvidenceInfoPopup;
	public Canvas_UserAgreements canvas_UserAgreements;
	public GameObject handObj;
	public GameObject evidenceModel;
	public KillingAction killingAction;
	public Canvas_Button canvas_Button;
	public Canvas_HomeBtn canvas_HomeBtn;
	public Canvas_ArrestFail canvas_ArrestFail;
	public Canvas_ArrestCongratulation canvas_ArrestCongratulation;
	public Canvas_ArrestSucess_EP1 canvas_ArrestSucess_EP1;
	public Canvas_ArrestSucess_EP2 canvas_ArrestSucess_EP2;
	public Canvas_ArrestSucess_EP3 canvas_ArrestSucess_EP3;

	public Epilogue epilogue;
	public Canvas_LogoStart canvas_logostart;
	public Canvas_PopupCreate canvas_PopupCreate;
	public bool blogostart;

	public GameObject Arrow;
	public bool bEpisodeLoading;
	public bool bAdd;
	public bool bSound;
	public OutlineController outlineControl;
    
    public int OutGameStep;
    public int InGameStep;
	
	public bool bLogin;
	public bool bGoogleLogin;
	public bool bGoogleLoginCheck;
	public bool bSetCheck;

	public bool bMove;
	public int nSelect;
	#region Cardboard
	public AimBase scAim;

	public ForwardDirection scFwd;
	
	public GvrMain gvrMain;
	
	public GameObject ParentObj;
    // True while the use is pressing the tap button
    public bool isOnPress = false;
    // True while the user is looking at a clueBox
    public bool isSelected = false;
    public GameObject PressObject;
    public Transform PressTransform;
    public string stEvidencePressName = string.Empty;
    public string stPressName = string.Empty;
    public string stName = string.Empty;
    public Vector3 vEulerAngles = Vector3.zero;

	public int num_evidence;
	public int num_suspect;
	public int suggest_evidence;
	public int suggestCount;
	public bool AllEvidenceGet = false;
	public bool AllEvidenceGetOffice = false;
	public bool CallCheck = false;
	/// <summary>
	/// Interrogation grid indexed [evidence, suspect], sized num_evidence by this episode's suspect
	/// count when Update sets up an episode.
	/// </summary>
	public bool[,] bInterrogate;
	/// <summary>
	/// One flag per evidence item, allocated with length num_evidence during episode setup.
	/// </summary>
	public bool[] bEvidencesSggest;
	public string PointOutName;
	public string CriminalName;
	public int TrueEvidences = 0;
	public int TrueSuggestEvidences = 0;
	public bool CurrentTrueSuggestEvidence;
	public int EvidenceGetBase = 0;
	public int EvidenceGetCount = 0;
	public bool bAutoTalk;

	/// <summary>
	/// Backing instance for Flow; Start overwrites it with the scene's component so later calls
	/// reach that object.
	/// </summary>
	private static GameFlow flow = null;
	/// <summary>
	/// Lazily creates a GameFlow object, plus an AimManager, when no instance is registered yet.
	/// </summary>
	public static GameFlow Flow
	{
		get 
		{
			// A GameFlow created here also gets an AimManager, which Start later picks up through
			// GetComponent when the AimManager field is empty.
			if(flow == null)
			{
				GameObject tempObj = new GameObject("GameFlow",typeof(GameFlow));

				tempObj.AddComponent<AimManager>();
				flow = tempObj.GetComponent<GameFlow>();
			}
			return flow;
		}
	}

	public Quaternion CardBoardHeadRotation { get; set; }

    private void Start()
    {
        gameversionLogin = "1.00";
        gameversion = "1.0";

		AllEvidenceGet = false;
		AllEvidenceGetOffice = false;

        // Keeps the screen awake, since a headset session gets no touches that would reset the
        // sleep timer.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // The state is set before the check below, so the rig lookup in Start always runs:
        // EpisodeSelect is never OutGame.
        SetGameState(GameFlowState.EpisodeSelect);
        OutGameStep = 0;
        // Persisting the object lets the cached canvas references and progress fields survive
        // scene changes.
        DontDestroyOnLoad(this);
        flow = this;
        if(CurrentGameState != GameFlowState.OutGame)
        {
			// The existing scene rig is preferred; the prefab is spawned only when no object named
			// "Gvr" exists. The "(Clone)" suffix is stripped so later GameObject.Find("Gvr") calls
			// find the spawned copy.
			if(scFwd == null)
			{
				if(GameObject.Find("Gvr") != null)
				{
					scFwd = GameObject.Find("Gvr").GetComponent<ForwardDirection>();
					gvrMain = GameObject.Find("Gvr").GetComponent<GvrMain>();
				}
				else
				{
					GameObject tempObj = Instantiate(Resources.Load("Prefabs/Gvr", typeof(GameObject))) as GameObject;
					tempObj.name = tempObj.name.Replace("(Clone)", string.Empty);
					scFwd = tempObj.GetComponent<ForwardDirection>();
					gvrMain = tempObj.GetComponent<GvrMain>();
				}
			}

			if(scAim == null)
			{
				if(GameObject.Find("GvrReticlePointer") != null)
				{
					scAim = GameObject.Find("GvrReticlePointer").GetComponent<AimBase>();
				}
				else
				{
					GameObject tempObj = Instantiate(Resources.Load("Prefabs/GvrReticlePointer", typeof(GameObject))) as GameObject;
					tempObj.name = tempObj.name.Replace("(Clone)", string.Empty);
					scAim = tempObj.GetComponent<AimBase>();
				}
			}
        }
        if(AimManager == null)
        {
            AimManager = GetComponent<AimManager>();
        }
        // Tutorial entries 8 and 9 start as finished on every launch, whatever was stored.
        for (int count = 8; count < 10; count++)
        {
            Tutorial[count] = true;
        }
    }

	public DateTime startTime;

	public void SetGameState(GameFlowState state)
	{
		CurrentGameState = state;
	}

	/// <summary>
	/// Outside InGame only Base touches the colliders, re-enabling them; other states just record
	/// the value. Inside InGame, Base enables all colliders and every other state disables them
	/// all. Nothing happens to colliders when no CameraManager object is present.
	/// </summary>
	public void SetInGameState(InGameState state)
	{
		if(CurrentGameState == GameFlowState.InGame)
		{
			if(GameObject.Find("CameraManager") != null)
			{
				if(state == InGameState.Base)
				{
					GameObject.Find("CameraManager").GetComponent<ColliderActive>().AllActiveOn();
				}
				else
				{
					GameObject.Find("CameraManager").GetComponent<ColliderActive>().AllActiveOff(string.Empty);
				}
			}
		}
		else
		{
			if(GameObject.Find("CameraManager") != null)
			{
				if(state == InGameState.Base)
				{
					GameObject.Find("CameraManager").GetComponent<ColliderActive>().AllActiveOn();
				}
			}
		}
		CurrentInGameState = state;
	}

	public bool Tutorial4 = false;
	public bool AimCheck;
	public bool AssetBundleLoad;
	public bool AimSetting;

    private void Update()
    {
        // The E key shows the epilogue for the selected episode, but not for nSelect 0. It creates
        // or reuses the epilogue canvas, places it at the prefab anchor facing the head's yaw, and
        // switches to Arrest.
        if (Input.GetKeyDown(KeyCode.E))
        {
			if(Flow.nSelect == 0)
			{
				return;
			}
			if(Flow.epilogue == null)
			{
				// The same lazy pattern repeats for every canvas below: take the instance held by
				// CanvasBase on "Canvas", rescale it, strip "(Clone)" and cache it.
				GameObject tempObj = GameObject.Find("Canvas").GetComponent<CanvasBase>().epilogue.gameObject;
				tempObj.transform.localScale = new Vector3(3, 3, 1);
				tempObj.name = tempObj.name.Replace("(Clone)", string.Empty);
				Flow.epilogue = tempObj.GetComponent<Epilogue>(); 
			}
			Flow.epilogue.SetEpilogue();
			flow.gvrMain.epilogueplane.SetActive(true);
			Flow.epilogue.transform.position = Flow.PrefabTransform.position;
			Flow.epilogue.transform.localEulerAngles = new Vector3(0, Flow.AimAngleY, 0);
			CurrentInGameState = InGameState.Arrest;
        }

		// The N key hides the arrest-success canvas matching nSelect (0, 1 or 2; other values hide
		// none), then shows the congratulation canvas at the prefab anchor.
		if(Input.GetKeyDown(KeyCode.N))
		{
			if(Flow.canvas_Arrest == null)
			{
				GameObject tempObj = GameObject.Find("Canvas").GetComponent<CanvasBase>().canvas_Arrest.gameObject;
				tempObj.transform.localScale = new Vector3(2.5f, 2.5f, 1);
				tempObj.name = tempObj.name.Replace("(Clone)", string.Empty);
				Flow.canvas_Arrest = tempObj.GetComponent<Canvas_Arrest>();
			}
			switch (Flow.nSelect)
			{
			case 0:
				if (Flow.canvas_ArrestSucess_EP1 != null) {
					Flow.canvas_ArrestSucess_EP1.gameObject.SetActive(false);
				}
				break;

			case 1:
				if (Flow.canvas_ArrestSucess_EP2 != null) {
					Flow.canvas_ArrestSucess_EP2.gameObject.SetActive(false);
				}
				break;

			case 2:
				if (Flow.canvas_ArrestSucess_EP3 != null) {
					Flow.canvas_ArrestSucess_EP3.gameObject.SetActive(false);
				}
				break;
			}
			if (Flow.canvas_ArrestCongratulation == null) {
				GameObject tempObj = GameObject.Find ("Canvas").GetComponent <CanvasBase>().canvas_ArrestCongratulation.gameObject;
				tempObj.transform.localScale = new Vector3 (2.5f, 2.5f, 1);
				tempObj.name = tempObj.name.Replace ("(Clone)", string.Empty);
				Flow.canvas_ArrestCongratulation = tempObj.GetComponent <Canvas_ArrestCongratulation> ();
			}
			Flow.canvas_ArrestCongratulation.transform.position = Flow.PrefabTransform.position;
			Flow.canvas_ArrestCongratulation.transform.localEulerAngles = new Vector3 (0, Flow.AimAngleY, 0);
			Flow.canvas_ArrestCongratulation.SetArrestCongratulation ();
		}

		// The V key flips the viewer between stereo VR and mono display.
		if(Input.GetKeyDown(KeyCode.V))
		{
			gvrMain.Viewer.VRModeEnabled 						= !gvrMain.Viewer.VRModeEnabled;
		}

		// The R key removes the stored LocalDataSet key.
		if(Input.GetKeyDown(KeyCode.R))
		{
			PlayerPrefs.DeleteKey("LocalDataSet");
		}

		// The P key writes progress preferences with three episodes open and cleared, the
		// tutorial_0 to 2 flags set and the episode result set to 1.
		if(Input.GetKeyDown(KeyCode.P))
		{
			PlayerPrefs.SetInt("OpenEpisodeCount", 3);
            PlayerPrefs.SetInt("ClearEpisodeCount", 3);
            PlayerPrefs.SetInt("NowPlayEpisode", 2);
            PlayerPrefs.SetInt("EpisodeResult", 1);
			PlayerPrefs.SetInt("EpisodeOpenMax", 3);			
			PlayerPrefs.SetInt("Tutorial_0", 1);
			PlayerPrefs.SetInt("Tutorial_1", 1);
			PlayerPrefs.SetInt("Tutorial_2", 1);
		}

		if(Input.GetKeyDown(KeyCode.T))
		{
			if(Flow.epilogue == null)
			{
				GameObject tempObj = GameObject.Find("Canvas").GetComponent<CanvasBase>().epilogue.gameObject;
				tempObj.transform.localScale = new Vector3(3, 3, 1);
				tempObj.name = tempObj.name.Replace("(Clone)", string.Empty);
				Flow.epilogue = tempObj.GetComponent<Epilogue>(); 
			}
			Flow.epilogue.SetEpilogue();
			Flow.gvrMain.epilogueplane.SetActive(true);
			Flow.epilogue.transform.position 					= Flow.PrefabTransform.position;
			Flow.epilogue.transform.localEulerAngles			= new Vector3 (0, Flow.AimAngleY, 0);
			Flow.epilogue.SetEpilogue();
		}

		// Per-frame work below waits while an asset bundle or scene is loading, or while
		// bServerLogin is false.
		if (AssetBundleLoad)
			return;

		if(Application.isLoadingLevel)
			return;

		if(!bServerLogin)
			return;

		if(CurrentGameState != GameFlowState.OutGame)
		{
			if(scFwd == null)
			{
				if(GameObject.Find("Gvr") != null)
				{
					scFwd = GameObject.Find("Gvr").GetComponent<ForwardDirection>();
					gvrMain = GameObject.Find("Gvr").GetComponent<GvrMain>();
					// Rotates the episode scene to the prefab anchor's yaw, so content lines up
					// with the rig found in this scene.
					if(gvrMain.EpisideScene != null)
					{
						gvrMain.EpisideScene.transform.eulerAngles = new Vector3(0,gvrMain.PrefabPosObj.transform.eulerAngles.y,0);
					}
				}
				else
				{
					GameObject tempObj = Instantiate(Resources.Load("Prefabs/Gvr", typeof(GameObject))) as GameObject;
					tempObj.name = tempObj.name.Replace("(Clone)", string.Empty);
					scFwd = tempObj.GetComponent<ForwardDirection>();
					gvrMain = tempObj.GetComponent<GvrMain>();
				}
			}
			
			if(scAim == null)
			{
				if(GameObject.Find("GvrReticlePointer") != null)
				{
					scAim = GameObject.Find("GvrReticlePointer").GetComponent<AimBase>();
				}
				else
				{
					GameObject tempObj = Instantiate(Resources.Load("Prefabs/GvrReticlePointer", typeof(GameObject))) as GameObject;
					tempObj.name = tempObj.name.Replace("(Clone)", string.Empty);
					scAim = tempObj.GetComponent<AimBase>();
				}
			}
			
			// These anchors are found by name only. They stay null until such objects exist, and
			// the refresh below is skipped until PrefabPos is found.
			if(PrefabPos == null)
			{
				if(GameObject.Find("TempPrefabPos") != null)
				{
					PrefabPos = GameObject.Find("TempPrefabPos");
					PrefabTransform = PrefabPos.transform;
				}
			}
			
			if(AimPos == null)
			{
				if(GameObject.Find("AimPos") != null)
				{
					AimPos = GameObject.Find("AimPos");
					AimTransform = AimPos.transform;
				}
			}

			if(PrefabPos != null)
			{
				// Recomputed every frame, so PrefabTransform and AimAngleY always follow the
				// current head yaw. Canvases opened later use these values to appear in front of
				// the player.
				gvrMain.SetTempPrefabs();

				PrefabTransform 					= gvrMain.TempPrefabs.transform;

				AimAngleY = gvrMain.TempHead.transform.eulerAngles.y;

				if(canvas_InGameMenu != null)
				{
					// The menu follows the bag anchor only while one of its base menus is visible.
					if(canvas_InGameMenu.BaseMenuObj.activeSelf == true || canvas_InGameMenu.BaseMenuObj2.activeSelf == true)
					{
						canvas_InGameMenu.transform.position		= gvrMain.TempBagObj.transform.position;
						canvas_InGameMenu.transform.localEulerAngles = new Vector3(0, AimAngleY, 0);
					}
				}
			}
		}

		if(CurrentGameState == GameFlowState.InGame)
		{
			// Step 0 runs once per entry into InGame: the step becomes 1 at the end whether or not
			// setup ran.
			if(InGameStep == 0)
			{
				SetWayPoint(WayPoint.Base);
				// bGameEnd marks a finished or fresh episode. Setup resets the counters, clears
				// the per-episode tables and stops sound channels 3 and 4 before reloading data
				// for episode nSelect.
				if(bGameEnd)
				{
					EvidenceGetBase 														= 0;
					EvidenceGetCount 														= 0;
					AllEvidenceGet = false;
					AllEvidenceGetOffice = false;
					CallCheck = false;
					CsvLoading.Csv.GetEpisodeEvidenceData.Clear();
					CsvLoading.Csv.EpisodeEvidenceData.Clear();
					CsvLoading.Csv.EpisodePersonData.Clear();
					CsvLoading.Csv.EpisodeSuspectData.Clear();
					TrueEvidences = 0;
					TrueSuggestEvidences = 0;
					CurrentTrueSuggestEvidence = false;
					EvidenceSearchItemUsed = false;
					EvidenceSearchItem = 0;
					SoundManager.Audio.SoundPause(3);
					SoundManager.Audio.SoundPause(4);
						if(CsvLoading.Csv.EpisodeEvidenceData.Count == 0)
						{
							// Copies every evidence row whose ep_id matches EpisodeData[nSelect].
							// With ep_id "201", only rows tagged 201 are kept.
							for(int count = 0; count < CsvLoading.Csv.EvidenceData.Count; count++)
							{
								if(string.Equals(CsvLoading.Csv.EvidenceData[count]["ep_id"].ToString(), CsvLoading.Csv.EpisodeData[nSelect]["ep_id"].ToString()))
								{
								    CsvLoading.Csv.EpisodeEvidenceData.Add(CsvLoading.Csv.EvidenceData[count]);
								}
							}
						}
					// Both counts are parsed with int.Parse, so a non-numeric CSV cell throws here
					// and stops the setup.
					num_evidence															= int.Parse(CsvLoading.Csv.EpisodeData[nSelect]["num_evidence"].ToString());
					suggest_evidence														= suggestCount = int.Parse(CsvLoading.Csv.EpisodeData[nSelect]["suggest_evidence"].ToString());
					int numsussepect 														= 0;
					// Suspects are rows of this episode whose per_type is not "0". Three such rows
					// with num_evidence 5 give a 5x3 bInterrogate grid.
					for(int count = 0; count < CsvLoading.Csv.PersonData.Count; count++)
					{
						if(string.Equals(CsvLoading.Csv.PersonData[count]["ep_id"].ToString(), CsvLoading.Csv.EpisodeData[nSelect]["ep_id"].ToString()) &&
						   (string.Equals(CsvLoading.Csv.PersonData[count]["per_type"].ToString(), "0") == false))
						{
							numsussepect++;
							num_suspect++;
						}
					}
					bInterrogate 															= new bool[num_evidence, numsussepect];
					bEvidencesSggest 														= new bool[num_evidence];
					PointOutName 															= string.Empty;
					CriminalName 															= CsvLoading.Csv.EpisodeData[nSelect]["criminal"].ToString();

					// Cleared so re-entering InGame keeps the collected state until an episode end
					// sets it again.
					bGameEnd 																= false;
					if(canvas_InGameMenu == null)
					{
						GameObject tempObj = GameObject.Find("Canvas").GetComponent<CanvasBase>().canvas_InGameMenu.gameObject;
						tempObj.transform.localScale = new Vector3(3, 3, 3);
						tempObj.name = tempObj.name.Replace("(Clone)", string.Empty);
						canvas_InGameMenu = tempObj.GetComponent<Canvas_InGameMenu>();
						// The sibling index is set again after activation below, to keep the menu
						// at position 1 under its parent.
						canvas_InGameMenu.GetComponent<RectTransform>().SetSiblingIndex(1);
					}
					canvas_InGameMenu.transform.position					= gvrMain.TempBagObj.transform.position;
					canvas_InGameMenu.transform.localEulerAngles			= new Vector3(0, AimAngleY, 0);
					canvas_InGameMenu.gameObject.SetActive(true);
					canvas_InGameMenu.GetComponent<RectTransform>().SetSiblingIndex(1);
					// The guide shows collected against total evidence. It starts at 0 of
					// num_evidence, because GetEpisodeEvidenceData was just cleared.
					gvrMain.Navigation.GetComponent<Navigation>().SetInfo(GetStringTex("guideCollectTit"), string.Format(GetStringTex("guideCollectDesc"), CsvLoading.Csv.GetEpisodeEvidenceData.Count, num_evidence), string.Empty);
					// Tutorial[3] false means the in-episode tutorial has not run. For episode 201
					// the first three waypoint objects are hidden, the waypoint guide is shown,
					// and TutorialCheck follows.
					if(Tutorial[3] == false)
					{
						bTutorialStart = true;
						if(CsvLoading.Csv.EpisodeData[Flow.nSelect]["ep_id"].ToString() == "201")
						{
							GameObject.Find("CameraManager").GetComponent<ColliderActive>().WayPointObj[0].SetActive(false);
							GameObject.Find("CameraManager").GetComponent<ColliderActive>().WayPointObj[1].SetActive(false);
							GameObject.Find("CameraManager").GetComponent<ColliderActive>().WayPointObj[2].SetActive(false);
						}
						gvrMain.Navigation.GetComponent<Navigation>().SetInfo(GetStringTex("guideWaypointTit"), GetStringTex("guideWaypointDesc"), string.Empty);
							StartCoroutine("TutorialCheck");
					}
				}
				InGameStep 															= 1;
			}
			else if(InGameStep == 1)
			{
			}
		}
    }

	/// <summary>
	/// Waits one second after setup, then clears bTutorialStart. If tutorial 3 is still unfinished,
	/// it shows tutorial row 3's dialogue and plays its voice clip on channel 4 when the VoiceSound
	/// preference is 0.
	/// </summary>
	private IEnumerator TutorialCheck () 
	{
		yield return new WaitForSeconds(1f); 
		bTutorialStart = false;
		if(Tutorial[3] == false)
		{
			if(gvrMain == null)
			{
				gvrMain = GameObject.Find("Gvr").GetComponent<GvrMain>();
			}
			gvrMain.Navigation.GetComponent<Navigation>().SetTutorialInfo(CsvLoading.Csv.TutorialData[3]["dialogue"].ToString(), 3);
			if(PlayerPrefs.GetInt("VoiceSound") == 0)
			{
				SoundManager.Audio.SoundOn(4);
				SoundManager.Audio.SoundPlay(4, CsvLoading.Csv.TutorialData[3]["sfx"].ToString(), false);
			}
		}
	}

	public bool bOption;
	public bool bCourt;
	public bool bTutorialStart;
	public bool bStart;

	private float deltaTime;
	public GameObject PrefabPos;
	public Transform PrefabTransform;
	public Transform TempPrefabTransform;
	public GameObject AimPos;
	public Transform AimTransform;
	public float AimAngleY;
	public bool bEvidenceGet;
	public bool bEvidenceThink;

	/// <summary>
	/// Runs only in OutGameStep 0. It shows the loading canvas, and LoadingPage then advances the
	/// out-game step.
	/// </summary>
	public void Loading() 
	{
		Debug.LogError("Loading()");
		if(OutGameStep == 0)
		{
			if(canvas_Loading == null)
			{
				GameObject tempObj = GameObject.Find("Canvas").GetComponent<CanvasBase>().canvas_Loading.gameObject;
				tempObj.transform.localScale 							= new Vector3(1, 1, 1);
				tempObj.name = tempObj.name.Replace("(Clone)", string.Empty);
				canvas_Loading 											= tempObj.GetComponent<Canvas_Loading>();
			}
			canvas_Loading.gameObject.SetActive(true);
			StartCoroutine ("LoadingPage");
		}
	}

	/// <summary>
	/// After one second, sets OutGameStep to 1 so a second Loading call does nothing. A stored id
	/// leads to the Play Games login; no id falls back to local data.
	/// </summary>
	private IEnumerator LoadingPage ()
	{
		yield return new WaitForSeconds(1f);
		OutGameStep = 1;
        if (PlayerPrefs.GetString("id") != string.Empty)
        {
            GPGSManager.Instance.LoginGPGS();
        }
        else
        {
            LocalData.Instance.SetLocalData();
        }
	}

	/// <summary>
	/// Waits for the cache system, then asks for the cached version of this URL so a cached bundle
	/// loads without downloading. It loads the prefab whose name equals the bundle name and
	/// instantiates it. Unload(false) frees the bundle while keeping objects already created from
	/// it.
	/// </summary>
	private IEnumerator LoadAssetBundle(string name)
	{
		string bundleURL 											= "http://192.168.1.45:1024/AssetBundle/Android/" + name;
		
		Debug.LogError(bundleURL);
		
		while (!Caching.ready) yield return null;
		int version													= Caching.GetVersionFromCache(bundleURL);
		WWW www 													= WWW.LoadFromCacheOrDownload (bundleURL, version);
		yield return www;
		if (string.IsNullOrEmpty (www.error)) 
		{
			AssetBundle bundle										= www.assetBundle;
			AssetBundleRequest request								= bundle == null ? null : bundle.LoadAssetAsync(name, typeof(GameObject));
			yield return request;
			if(bundle == null)
			{
				Debug.LogError("에러");
			}
			else
			{
				GameObject obj 										= request.asset as GameObject;
				if(obj == null)
				{
					Debug.LogError(name + " not found");
				}
				else
				{
					Instantiate(obj);
				}					
				bundle.Unload(false);
			}
			www.Dispose ();
		} 
		else 
		{
			Debug.LogError("Error!! : " + www.error);
			www.Dispose ();
		}
	}

	public void VersionCheck()
	{
	}

	/// <summary>
	/// Without a stored id the user-agreements canvas is shown first; with an id, login starts at
	/// once.
	/// </summary>
	public void SetLoginData()
	{
		if(PlayerPrefs.GetString("id") == string.Empty)
		{
			if(canvas_UserAgreements == null)
			{
				GameObject tempObj = GameObject.Find("Canvas").GetComponent<CanvasBase>().canvas_UserAgreements.gameObject;
				tempObj.transform.localScale 							= Vector3.one;
				tempObj.name = tempObj.name.Replace("(Clone)", string.Empty);
				canvas_UserAgreements 									= tempObj.GetComponent<Canvas_UserAgreements>();
			}
			canvas_UserAgreements.gameObject.SetActive(true);
		}
		else
		{
			GPGSManager.Instance.LoginGPGS();
		}
	}

	/// <summary>
	/// Shows a one-button popup with the localized OK text. The popup comes from the
	/// OfficeBundleLoad component on the object named "GameObject", not from CanvasBase.
	/// </summary>
	public void SetPopup() 
	{
		string stInfo													= "파일서버 접속실패";
		string stBtn1 												= GetStringTex("btnOk");
		if(Flow.canvas_Popup == null)
		{
			GameObject tempObj = GameObject.Find("GameObject").GetComponent<OfficeBundleLoad>().obj;
			tempObj.transform.localScale 							= new Vector3(3, 3, 1);
			tempObj.name = tempObj.name.Replace("(Clone)", string.Empty);
			Flow.canvas_Popup 										= tempObj.GetComponent<Canvas_Popup>();
		}
		Flow.canvas_Popup.gameObject.SetActive(true);
		Flow.canvas_Popup.SetPopup (0, 0, stBtn1, stInfo, string.Empty, string.Empty, string.Empty, Canvas_Popup.OpenPopupType.Normal);
	}

	public void SetWayPoint(WayPoint point)
	{
		CurrentWayPoint											= point;
	}

	public void SetPoint(int point)
	{
		GamePoint = point;
	}

	public void SetTutorial(int type)
	{
		// type counts the finished tutorials 0 to 2.
		for(int count = 0; count < 3; count++)
		{
			// Example: type 2 sets Tutorial[0] and Tutorial[1] true and Tutorial[2] false; type 0
			// sets all three false.
			Tutorial[count] = count < type;
		}
	}

	public void SetFirstEpisodeClear(int type)
	{
		// Type 0 until the first-shop bonus is given; the episode-open tutorial runs from the
		// first clear until then.
		EpisodeOpenTutorial = type == 0 && ClearEpisodeCount > 0;
	}

	public void SetEpisodeOpen(int type)
	{
		OpenEpisodeCount = type;
	}

	public void SetEpisodeClear(int type)
	{
		ClearEpisodeCount = type;
	}

	public void SetEpisodeProgress(int type)
	{
		NowPlayEpisode = type;
	}

	public void SetEpisodeResult(int type)
	{
		EpisodeResult = type;
	}

	/// <summary>
	/// Linear search that returns the first row whose StringName matches, or null when none does,
	/// so callers using the result as a format string must have the key. Underscores become commas
	/// and a literal backslash-n becomes a newline: "a_b\nc" gives "a,b" and "c" on two lines.
	/// </summary>
	public static string GetStringTex(string name)
	{
		for(int count = 0; count < CsvLoading.Csv.StringData.Count; count++)
		{
			if(string.Equals(CsvLoading.Csv.StringData[count]["StringName"].ToString(), name)) 
			{  
				string tempString										= CsvLoading.Csv.StringData[count]["Text"].ToString();
				string replace											= tempString.Replace("_",","); 
				string csvtext											= replace.Replace("\\n","\n");
				return csvtext;
			} 
		}
		return null;
	}

	/// <summary>
	/// Same lookup and escaping as GetStringTex, but over the user-agreements table with its own
	/// column names.
	/// </summary>
	public static string GetTermsStringTex(string name)
	{
		for(int count = 0; count < CsvLoading.Csv.UserAgreementsData.Count; count++)
		{
			if(string.Equals(CsvLoading.Csv.UserAgreementsData[count]["#StringName"].ToString(), name)) 
			{  
				string tempString										= CsvLoading.Csv.UserAgreementsData[count]["텍스트"].ToString();
				string replace											= tempString.Replace("_",","); 
				string csvtext											= replace.Replace("\\n","\n");
				return csvtext;
			} 
		}
		return null;
	}

	/// <summary>
	/// A row matches only when all four keys equal the row's text exactly, because the numbers are
	/// compared as strings. Page 1 matches "1" but not "01".
	/// </summary>
	public static string GetEpisodeArrestStringTex(int episode, int page, int type, int count)
	{
		for(int i = 0; i < CsvLoading.Csv.EpisodeNoteData.Count; i++)
		{
			if(string.Equals(CsvLoading.Csv.EpisodeNoteData[i]["ep_id"].ToString(), episode.ToString()) && string.Equals(CsvLoading.Csv.EpisodeNoteData[i]["page_no"].ToString(), page.ToString()) && string.Equals(CsvLoading.Csv.EpisodeNoteData[i]["page_type"].ToString(), type.ToString()) && string.Equals(CsvLoading.Csv.EpisodeNoteData[i]["page_order"].ToString(), count.ToString()))
			{  
				string tempString										= CsvLoading.Csv.EpisodeNoteData[i]["desc"].ToString();
				string replace											= tempString.Replace("_",","); 
				string csvtext											= replace.Replace("\\n","\n");
				return csvtext;
			} 
		}
		return null;
	}

	/// <summary>
	/// scAim must be set before these handlers run; Start and Update assign it in every state
	/// except OutGame.
	/// </summary>
	public void onPressBtn() {  // 매핑된 EventSystem(GameObject) 터치 이벤트
        isOnPress = true;
        scAim.onPress();
    }

    public void onReleaseBtn() {
        isOnPress = false;
        scAim.onRelease();
		// The start canvas also gets the release, when one named canvas_Start exists.
		if(GameObject.Find("canvas_Start") != null)
			GameObject.Find("canvas_Start").GetComponent<Canvas_Start>().ReleaseBtn();
    }

    public void onSelectClueComplete() {
        isSelected = false;
    }

    public void onSelectConfirm() {
        scAim.onRelease();
    }

	#endregion

	public int EvidenceSearchItem;
	public bool ReSetAim;
	public int GamePoint;
	public bool EvidenceSearchItemUsed;
	public int SpendGamePoint;
	public bool ChargeGamePoint;

	public AimManager AimManager;
	public bool CardBoardTracking;

	public string UID;
	public int ClearEpisodeCount;
	public int NowPlayEpisode;
	public int EpisodeResult;
	public int GameComment;
	public bool bCameraTest;
	/// <summary>
	/// Eleven tutorial flags. Entries 0 to 2 come from SetTutorial, 3 gates the in-episode
	/// tutorial, and 8 and 9 are forced true in Start.
	/// </summary>
	public bool[] Tutorial = new bool[11];
	public bool[] Sound = new bool[3]{true, true, true};
	public int EpisodeOpenMax;
	public int EpisodeOpenCost;
	public int EpisodeRestartCost;
	public int EpisodeRepointCost;
	public int UnityAdsPoint;
	public int GradePoint;
	public int Episode;
	public int EpisodeCost;
	/// <summary>
	/// Starts at one open episode until SetEpisodeOpen stores a saved count.
	/// </summary>
	public int OpenEpisodeCount = 1;
	public List<int> EpisodeType = new List<int>();
    public bool backbtn;
	/// <summary>
	/// These defaults are replaced in Start, so the running values come from there.
	/// </summary>
	public string gameversionLogin = "1.10";
	public string gameversion = "1.1";
	public int EpisodeMaxCount = 10;
	/// <summary>
	/// While false, Update returns right after the key shortcuts, which stops rig lookup and
	/// episode setup.
	/// </summary>
	public bool bServerLogin = true;
	public bool bLocalData = true;
    public bool VRMode = true;
    public bool VRModeEnabled = true;
	public bool[] EpisodeWayPoint = new bool[3];
	public GameObject[] EpisodeWayPointObj = new GameObject[3];
	public bool[] EpisodeEvidence = new bool[4];
	public GameObject[] EpisodeEvidenceObj = new GameObject[4];
	public Vector3 PositiongvrMain = Vector3.zero;
	public Vector3 vTempPos = Vector3.zero;
	public float playtime = 0.17f;
	public bool EpisodeOpenTutorial;
	public bool CourtOpenTutorial;
	public bool Tutorialing;
	public bool bOffice;
	public bool bStartCamera;
}
