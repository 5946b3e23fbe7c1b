/*
 * Sends the game's sign-in, tutorial, episode, cost, reward, purchase and withdrawal requests to
 * the game server as form POSTs, then applies each JSON reply to game state and UI. One lazily
 * created singleton that survives scene loads holds the server base URL, the player id and a local
 * UserData copy. Each public request method checks for a stored id, sets the shared address and
 * resData fields, and calls post with a numeric request id. post copies those fields into a WWW
 * request, and a coroutine waits for it. WaitForRequest then switches on the same id, parses a
 * ReqData<T> and branches on its code; network failures go to RequestError.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class TheLostServer : MonoBehaviour
{

    /// <summary>
    /// Base URL that every endpoint path is appended to. Awake replaces it with the "ServerURL"
    /// PlayerPrefs value when one is stored, and keeps this default otherwise.
    /// </summary>
    static string ip = "http://192.168.1.45:1103/";

    /// <summary>
    /// Endpoint of the next request. Each request method sets it just before calling post, and post
    /// reads it straight away, so a later request cannot redirect one already sent.
    /// </summary>
    private string address;
    /// <summary>
    /// Form fields of the next request. Every request method clears it first, so fields from an
    /// earlier request never leak into the next one.
    /// </summary>
    private Dictionary<string, string> resData;
    private WWWForm form;

    /// <summary>
    /// GameObject created by Instance to host the singleton component.
    /// </summary>
    static GameObject TheLostServerManager;
    static TheLostServer instance;

    /// <summary>
    /// Player id sent as "UID". Awake loads it from PlayerPrefs, where a missing key gives an empty
    /// string, and a successful login (request 0) replaces it with the server's UID.
    /// </summary>
    private string userId;
    /// <summary>
    /// Local copy of the player's server data. Some replies replace it whole (login, episode clear
    /// success), and others overwrite only the fields they return.
    /// </summary>
    private UserData userData;

    public static TheLostServer Instance
    {
        get
        {
            // AddComponent runs Awake at once, so resData, userData and userId are already set
            // when Instance returns. DontDestroyOnLoad keeps this one object alive across the
            // Office1 scene load, so it is not created a second time.
            if (instance == null)
            {
                TheLostServerManager = new GameObject("TheLostServer");
                instance = TheLostServerManager.AddComponent(typeof(TheLostServer)) as TheLostServer;
                DontDestroyOnLoad(instance.gameObject);
            }
            return instance;
        }
    }

    void Awake()
    {
        resData = new Dictionary<string, string>();
        userData = new UserData();
        userId = PlayerPrefs.GetString("id");
        // A server URL stored in PlayerPrefs wins over the built-in default, and the result is
        // written back into the static field shared by all calls.
        ip = PlayerPrefs.GetString("ServerURL", ip);
    }

    public void post(int netId)
    {
        // A new WWWForm is built for every call from the current resData. Supplying a form makes
        // WWW send a POST to address.
        WWWForm form = new WWWForm();
        foreach (KeyValuePair<string, string> post_arg in resData)
        {
            form.AddField(post_arg.Key, post_arg.Value);
        }

        WWW www = new WWW(address, form);
        // The request id travels with the request into WaitForRequest, which picks the reply
        // handler by it. Requests can overlap, and each reply is handled by its own id, not by the
        // current address.
        StartCoroutine(WaitForRequest(netId, www));
    }

    /// <summary>
    /// Waits for the request, then routes by netId. Any error goes to RequestError. Otherwise the
    /// body is parsed as ReqData&lt;T&gt;, with T matching what that endpoint returns, and most
    /// handlers branch on reqData.code, where 0 means success. Ids with no case, such as 15, do
    /// nothing.
    /// </summary>
    private IEnumerator WaitForRequest(int netId, WWW www)
    {
        yield return www;
        if (www.error != null)
        {
            RequestError(netId);
        }
        else
        {
            // Popup message and button texts, shared by the cases that build popups.
            string stInfo, stInfo2, stBtn1, stBtn2;

            switch (netId)
            {
	            // 로그인
	            case 0: {
		            // A login reply carries the full UserData. Code 0 takes it whole; any other
		            // code shows the same retry popup as a network failure.
		            ReqData<UserData> reqData = JsonUtility.FromJson<ReqData<UserData>>(www.text);

		            if (reqData.code == 0) {

			            // When no Social (Play Games) user is signed in, auto-login is turned off
			            // on the GPGS manager before the server login is marked done.
			            if (Social.localUser.authenticated == false)
			            {
				            GPGSManager.Instance.bAutoLogin = false;
			            }

			            GameFlow.Flow.bServerLogin = true;

			            // From here on, all requests use the server's UID instead of the id read
			            // from PlayerPrefs. The new id is kept in memory only and is not written
			            // back to PlayerPrefs here.
			            userId = reqData.resultData.UID;

			            userData = reqData.resultData;

			            ServerData.Instance.SetLoginData(userData);
		            }
		            else {
			            RequestError(0);
		            }

	            } break;
	            // 튜토리얼 완료
	            case 1: {
		            // The tutorial reply is a single byte. There is no check on code, so whatever
		            // resultData parses to is stored and pushed to ServerData.
		            ReqData<byte> reqData = JsonUtility.FromJson<ReqData<byte>>(www.text);

		            userData.tutorial = reqData.resultData;
	            }

		            ServerData.Instance.SetTutorialData(userData.tutorial);
	            break;

	            // 에피소드 완료
	            case 2: {
		            ReqData<UserData> reqData = JsonUtility.FromJson<ReqData<UserData>>(www.text);
                    // The arrest canvas is hidden before the code is checked, so it closes on
                    // every parsed reply. Codes 1 and 2 do nothing further.
                    if (GameFlow.Flow.canvas_Arrest != null)
                    {
                        GameFlow.Flow.canvas_Arrest.gameObject.SetActive(false);
                    }

                    switch (reqData.code)
		            {
			            // 성공
			            case 0:
				            // On success the whole UserData is replaced and pushed to ServerData
				            // before the congratulation panel is shown.
				            userData = reqData.resultData;

				            ServerData.Instance.SetData(userData);

                            // The congratulation canvas is found lazily under the scene's "Canvas"
                            // CanvasBase the first time and then cached on GameFlow, so later
                            // calls skip the search.
                            if (GameFlow.Flow.canvas_ArrestCongratulation == null)
                            {
                                GameObject ArrestObj = GameObject.Find("Canvas").GetComponent<CanvasBase>().canvas_ArrestCongratulation.gameObject;
                                ArrestObj.transform.localScale = new Vector3(2.5f, 2.5f, 1);
                                // Strips the "(Clone)" suffix Unity adds to instantiated copies,
                                // so the object's name matches its prefab.
                                ArrestObj.name = ArrestObj.name.Replace("(Clone)", string.Empty);
                                GameFlow.Flow.canvas_ArrestCongratulation = ArrestObj.GetComponent<Canvas_ArrestCongratulation>();
                            }
                            // The panel is moved to PrefabTransform and turned only about the Y
                            // axis to AimAngleY, so it faces the same direction as the aim.
                            GameFlow.Flow.canvas_ArrestCongratulation.transform.position = GameFlow.Flow.PrefabTransform.position;
                            GameFlow.Flow.canvas_ArrestCongratulation.transform.localEulerAngles = new Vector3(0,
                                GameFlow.Flow.AimAngleY, 0);
                            GameFlow.Flow.canvas_ArrestCongratulation.SetArrestCongratulation();
                            break;
			            case 1:
                            break;
			            case 2:
                            break;
                    }
		            }
		            break;
	            // 에피소드 아레스트 후 보상
	            case 3: {
		            // The arrest-fail reply carries a byte that becomes episoderesult. There is no
		            // check on code. What happens next depends on which popup type is open.
		            ReqData<byte> reqData = JsonUtility.FromJson<ReqData<byte>>(www.text);
                    if (GameFlow.Flow.canvas_Arrest != null)
                    {
                        GameFlow.Flow.canvas_Arrest.gameObject.SetActive(false);
                    }

                    userData.episoderesult = reqData.resultData;

				    ServerData.Instance.SetEpisodeResultData(userData.episoderesult);
				    // When the episode-select popup is not the one open, the fail panel is shown
				    // only if every piece of evidence was collected. Otherwise this branch shows
				    // nothing.
				    if (GameFlow.Flow.canvas_Popup.PopupType != Canvas_Popup.OpenPopupType.ArrestFailEpisodeSelect)
				    {
                        if (GameFlow.Flow.AllEvidenceGet)
                        {
                            if (GameFlow.Flow.canvas_ArrestFail == null)
                            {
                                GameObject ArrestObj = GameObject.Find("Canvas").GetComponent<CanvasBase>().canvas_ArrestFail.gameObject;
                                ArrestObj.transform.localScale = new Vector3(2.5f, 2.5f, 1);
                                ArrestObj.name = ArrestObj.name.Replace("(Clone)", string.Empty);
                                GameFlow.Flow.canvas_ArrestFail = ArrestObj.GetComponent<Canvas_ArrestFail>();
                            }
                            GameFlow.Flow.canvas_ArrestFail.transform.position = GameFlow.Flow.PrefabTransform.position;
                            GameFlow.Flow.canvas_ArrestFail.transform.localEulerAngles = new Vector3(0,
                                GameFlow.Flow.AimAngleY, 0);
                            // Within a Unity UI parent, later siblings draw over earlier ones.
                            // Index 4 puts the fail panel fifth among its siblings.
                            GameFlow.Flow.canvas_ArrestFail.GetComponent<RectTransform>().SetSiblingIndex(4);
                            GameFlow.Flow.canvas_ArrestFail.ArrestFail();
                        }
                    }
				    // PopupType is read again here, after the fail-panel branch has run. This
				    // branch resets the episode and returns to the office scene.
				    if (GameFlow.Flow.canvas_Popup.PopupType == Canvas_Popup.OpenPopupType.ArrestFailEpisodeSelect)
				    {
					    // The selected episode's type takes the reply byte unless it is already 4,
					    // in which case it stays 4. For example, with nSelect 2 and EpisodeType[2]
					    // equal to 1, the entry becomes the returned byte.
					    if(GameFlow.Flow.EpisodeType[GameFlow.Flow.nSelect] != 4)
					    {
						    GameFlow.Flow.EpisodeType[GameFlow.Flow.nSelect] = reqData.resultData;
					    }

					    GameFlow.Flow.AllEvidenceGet = false;
					    GameFlow.Flow.AllEvidenceGetOffice = false;
					    GameFlow.Flow.CallCheck = false;
					    // Evidence lists, counters and item flags are cleared so that the next
					    // episode starts with no evidence from this run.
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
					    // GameFlow is put into the EpisodeSelect and Base states before the scene
					    // load starts. LoadSceneAsync finishes on later frames, after this
					    // coroutine returns.
					    GameFlow.Flow.SetGameState(GameFlow.GameFlowState.EpisodeSelect); 
					    GameFlow.Flow.SetInGameState(GameFlow.InGameState.Base);
                        SceneManager.LoadSceneAsync("Office1"); 
				    }
			    }
			    break;
	            // 에피소드 클릭
	            case 4: {
		            // Episode open. Success copies only episodeopen, episoderesult and gamepoint
		            // into userData, so fields from login such as UID stay as they are.
		            ReqData<UserData> reqData = JsonUtility.FromJson<ReqData<UserData>>(www.text);

		            switch (reqData.code)
		            {
			            // 성공
			            case 0:
                            if (GameFlow.Flow.canvas_Popup != null)
                            {
                                GameFlow.Flow.canvas_Popup.gameObject.SetActive(false);
                            }

                            userData.episodeopen = reqData.resultData.episodeopen;
				            userData.episoderesult = reqData.resultData.episoderesult;
				            userData.gamepoint = reqData.resultData.gamepoint;

				            ServerData.Instance.SetEpisodeOpen(userData.episodeopen, userData.episoderesult, userData.gamepoint);
				            break;
			            // 스토어 오픈 안됨
			            case 1:
                            break;
			            // 보석과 키 부족
			            case 2:
				            // The selected episode's slot on the select screen is reset. The slot
				            // index is nSelect % 3, so nSelect 7 gives slot 1 and nSelect 3 gives
				            // slot 0.
				            Canvas_EpisodeSelect.Canvas_EpSelect.episode[GameFlow.Flow.nSelect % 3].bEpisodeReStart = false;
				            Canvas_EpisodeSelect.Canvas_EpSelect.episode[GameFlow.Flow.nSelect % 3].bEpisodeOpen = false;
                            // An open popup is hidden first. The code below shows it again with
                            // the shortage message, so the old content is replaced, not stacked.
                            if (GameFlow.Flow.canvas_Popup != null)
                            {
                                GameFlow.Flow.canvas_Popup.gameObject.SetActive(false);
                            }

				            stInfo = GameFlow.GetStringTex("msgShortageCard");
				            stInfo2 = GameFlow.GetStringTex("msgRemoveHMD");
				            stBtn1 = GameFlow.GetStringTex("btnOk");
                            stBtn2 = GameFlow.GetStringTex("btnCancel");
                            // If no popup has been cached yet, it is found and scaled here. It is
                            // then shown with two buttons and the Court type.
                            if (GameFlow.Flow.canvas_Popup == null)
                            {
                                GameObject PopupObj = GameObject.Find("Canvas").GetComponent<CanvasBase>().canvas_Popup.gameObject;
                                PopupObj.transform.localScale = new Vector3(3, 3, 1);
                                PopupObj.name = PopupObj.name.Replace("(Clone)", string.Empty);
                                GameFlow.Flow.canvas_Popup = PopupObj.GetComponent<Canvas_Popup>();
                            }
                            GameFlow.Flow.canvas_Popup.gameObject.SetActive(true);
                            GameFlow.Flow.canvas_Popup.SetPopup(1, 1, stBtn1, stInfo, stBtn2, stInfo2, string.Empty, Canvas_Popup.OpenPopupType.Court);
                            break;
			            case 3:
                            break;
			            default:
				            break;
		            }
	            } break;
	            // 파이스트 오픈
	            case 5: {
		            ReqData<UserData> reqData = JsonUtility.FromJson<ReqData<UserData>>(www.text);

		            switch (reqData.code)
		            {
			            // 성공
			            case 0:
				            userData.firstepisodeclear = reqData.resultData.firstepisodeclear;
				            userData.gamepoint = reqData.resultData.gamepoint;

				            ServerData.Instance.SetFirstShopOpen(userData.firstepisodeclear, userData.gamepoint);
				            break;
			            // 실패
			            case 1:
				            break;
			            case 2:
				            break;
			            default:
				            break;
		            }
	            } break;
	            // 에피소드 리셋
	            case 6: {
		            // Episode progress. Success copies episodeprogress, episoderesult and
		            // gamepoint into userData and pushes them to ServerData through
		            // SetEpisodeSelect.
		            ReqData<UserData> reqData = JsonUtility.FromJson<ReqData<UserData>>(www.text);

		            switch (reqData.code)
		            {
			            // 성공
			            case 0:
                            if (GameFlow.Flow.canvas_Popup != null)
                            {
                                GameFlow.Flow.canvas_Popup.gameObject.SetActive(false);
                            }

                            userData.episodeprogress = reqData.resultData.episodeprogress;
				            userData.episoderesult = reqData.resultData.episoderesult;
				            userData.gamepoint = reqData.resultData.gamepoint;

				            ServerData.Instance.SetEpisodeSelect(userData.episodeprogress, userData.episoderesult, userData.gamepoint);
				            break;
			            // 실패
			            case 1:
				            // Code 1 shows a one-button popup of type Close and turns off the
				            // episode-select colliders, so the select screen takes no clicks while
				            // the message is open.
				            stInfo = GameFlow.GetStringTex("msgCompletePrevious");
				            stBtn1 = GameFlow.GetStringTex("btnOk");
                            if (GameFlow.Flow.canvas_Popup == null)
                            {
                                GameObject PopupObj = GameObject.Find("Canvas").GetComponent<CanvasBase>().canvas_Popup.gameObject;
                                PopupObj.transform.localScale = new Vector3(3, 3, 1);
                                PopupObj.name = PopupObj.name.Replace("(Clone)", string.Empty);
                                GameFlow.Flow.canvas_Popup = PopupObj.GetComponent<Canvas_Popup>();
                            }
                            GameFlow.Flow.canvas_Popup.gameObject.SetActive(true);
                            GameFlow.Flow.canvas_Popup.SetPopup(0, 0, stBtn1, stInfo, string.Empty, string.Empty, string.Empty, Canvas_Popup.OpenPopupType.Close);

                            GameFlow.Flow.canvas_EpisodeSelect.SetBoxCollider(false);

                            break;
			            // 스토어 오픈 안됨
			            case 2:
                            // Code 2 repeats the shortage handling of episode open code 2: the
                            // nSelect % 3 slot is reset and the two-button Court popup is shown.
                            Canvas_EpisodeSelect.Canvas_EpSelect.episode[GameFlow.Flow.nSelect % 3].bEpisodeReStart = false;
                            Canvas_EpisodeSelect.Canvas_EpSelect.episode[GameFlow.Flow.nSelect % 3].bEpisodeOpen = false;
                            if (GameFlow.Flow.canvas_Popup != null)
                            {
                                GameFlow.Flow.canvas_Popup.gameObject.SetActive(false);
                            }
                            stInfo = GameFlow.GetStringTex("msgShortageCard");
                            stInfo2 = GameFlow.GetStringTex("msgRemoveHMD");
                            stBtn1 = GameFlow.GetStringTex("btnOk");
                            stBtn2 = GameFlow.GetStringTex("btnCancel");
                            if (GameFlow.Flow.canvas_Popup == null)
                            {
                                GameObject PopupObj = GameObject.Find("Canvas").GetComponent<CanvasBase>().canvas_Popup.gameObject;
                                PopupObj.transform.localScale = new Vector3(3, 3, 1);
                                PopupObj.name = PopupObj.name.Replace("(Clone)", string.Empty);
                                GameFlow.Flow.canvas_Popup = PopupObj.GetComponent<Canvas_Popup>();
                            }
                            GameFlow.Flow.canvas_Popup.gameObject.SetActive(true);
                            GameFlow.Flow.canvas_Popup.SetPopup(1, 1, stBtn1, stInfo, stBtn2, stInfo2, string.Empty, Canvas_Popup.OpenPopupType.Court);
                            break;
			            default:
				            break;
		            }
	            } break;
	            // 수정구슬
	            case 7: {
		            // The reply is the new point total. Success closes the popup, hides the fail
		            // and arrest canvases, shows the button and episode-info canvases, and moves
		            // play to the PointOut state.
		            ReqData<int> reqData = JsonUtility.FromJson<ReqData<int>>(www.text);

		            switch (reqData.code)
		            {
			            // 성공
			            case 0:
				            userData.gamepoint = reqData.resultData;

				            ServerData.Instance.SetGamePoint(userData.gamepoint);
                            GameFlow.Flow.canvas_Popup.ClickClose();

                            GameFlow.Flow.canvas_ArrestFail.gameObject.SetActive(false);
                            GameFlow.Flow.canvas_Button.gameObject.SetActive(true);
                            GameFlow.Flow.canvas_Arrest.gameObject.SetActive(false);
                            GameFlow.Flow.canvas_EpisodeInfo.gameObject.SetActive(true);
                            GameFlow.Flow.canvas_EpisodeInfo.SetActive();
                            GameFlow.Flow.SetInGameState(GameFlow.InGameState.PointOut);

                            // Sound channel 1 resumes and channel 2 pauses. Channel 4 is then
                            // turned on for the voice line.
                            SoundManager.Audio.SoundUnPause(1);

                            SoundManager.Audio.SoundPause(2);

                            // PlayerPrefs.GetInt returns 0 when "VoiceSound" was never saved, so
                            // the voice line plays by default. Only a nonzero stored value mutes
                            // it.
                            if (PlayerPrefs.GetInt("VoiceSound") == 0)
                            {
                                SoundManager.Audio.SoundOn(4);
                                SoundManager.Audio.SoundPlay(4, "voice_result_select");
                            }
                            break;
			            // 보석 부족
			            case 1:
                            // Not enough points. ClickClose runs on any existing popup, and the
                            // shortage message then goes into the same popup object.
                            if (GameFlow.Flow.canvas_Popup != null)
                            {
                                GameFlow.Flow.canvas_Popup.ClickClose();
                            }
                            stInfo = GameFlow.GetStringTex("msgNeedPoint");
				            stBtn1 = GameFlow.GetStringTex("btnOk");
                            if (GameFlow.Flow.canvas_Popup == null)
                            {
                                GameObject PopupObj = GameObject.Find("Canvas").GetComponent<CanvasBase>().canvas_Popup.gameObject;
                                PopupObj.transform.localScale = new Vector3(3, 3, 1);
                                PopupObj.name = PopupObj.name.Replace("(Clone)", string.Empty);
                                GameFlow.Flow.canvas_Popup = PopupObj.GetComponent<Canvas_Popup>();
                            }
                            GameFlow.Flow.canvas_Popup.gameObject.SetActive(true);
                            // The message type follows the popup type still set on the object.
                            // RePointOut stays RePointOut, and EvidenceRePointOut becomes
                            // ShortPoint. For any other type, neither SetPopup call runs, so the
                            // popup becomes active without new content from here.
                            if (GameFlow.Flow.canvas_Popup.PopupType == Canvas_Popup.OpenPopupType.RePointOut)
                            {
                                GameFlow.Flow.canvas_Popup.SetPopup(0, 0, stBtn1, stInfo, string.Empty, string.Empty, string.Empty, Canvas_Popup.OpenPopupType.RePointOut);
                            }
                            else if (GameFlow.Flow.canvas_Popup.PopupType == Canvas_Popup.OpenPopupType.EvidenceRePointOut)
                            {
                                GameFlow.Flow.canvas_Popup.SetPopup(0, 0, stBtn1, stInfo, string.Empty, string.Empty, string.Empty, Canvas_Popup.OpenPopupType.ShortPoint);
                            }
                            break;
			            default:
				            break;
		            }
	            } break;
	            // 에피소드 오픈 비용
	            case 8: {
		            ReqData<int> reqData = JsonUtility.FromJson<ReqData<int>>(www.text);

		            switch (reqData.code)
		            {
			            // 성공
			            case 0:
				            // Exactly one of the open and restart costs is nonzero after a cost
				            // reply. EpisodeCost mirrors it for the select canvas. For example, an
				            // open-cost reply of 30 gives open 30, restart 0 and EpisodeCost 30.
				            GameFlow.Flow.EpisodeRestartCost = 0;
				            GameFlow.Flow.EpisodeOpenCost = reqData.resultData;
				            GameFlow.Flow.EpisodeCost = reqData.resultData;
				            GameFlow.Flow.canvas_EpisodeSelect.SetEpisodeCost();
				            break;
			            // 실패
			            case 1:
				            break;
			            // 스토어 오픈 안됨
			            case 3:
				            break;
			            default:
				            break;
		            }
	            } break;
	            // 에피소드 진행 비용
	            case 9: {
		            ReqData<int> reqData = JsonUtility.FromJson<ReqData<int>>(www.text);

		            switch (reqData.code)
		            {
			            // 성공
			            case 0:
				            // Mirror of request 8: the restart cost takes the reply and the open
				            // cost is zeroed before the select canvas refreshes.
				            GameFlow.Flow.EpisodeOpenCost = 0;
				            GameFlow.Flow.EpisodeRestartCost = reqData.resultData;
				            GameFlow.Flow.EpisodeCost = reqData.resultData;
				            GameFlow.Flow.canvas_EpisodeSelect.SetEpisodeCost();
				            break;
			            // 실패
			            case 1:
				            break;
			            // 완료함
			            case 2:
				            // Code 2 zeroes all three costs, so the select canvas shows no price.
				            GameFlow.Flow.EpisodeOpenCost = 0;
				            GameFlow.Flow.EpisodeRestartCost = 0;
				            GameFlow.Flow.EpisodeCost = 0;
				            GameFlow.Flow.canvas_EpisodeSelect.SetEpisodeCost();
				            break;
			            default:
				            break;
		            }
	            } break;
	            // 수정구슬 비용
	            case 10: {
		            ReqData<int> reqData = JsonUtility.FromJson<ReqData<int>>(www.text);

		            switch (reqData.code)
		            {
			            // 성공
			            case 0:
				            // Only the repoint cost is stored. No UI is refreshed here, so the
				            // next popup that reads EpisodeRepointCost shows it.
				            GameFlow.Flow.EpisodeRepointCost = reqData.resultData;
				            break;
			            // 실패
			            case 2:
				            break;
			            default:
				            break;
		            }
	            } break;
	            // 최대 에피소드
	            case 11: {
		            ReqData<int> reqData = JsonUtility.FromJson<ReqData<int>>(www.text);

		            switch (reqData.code)
		            {
			            // 성공
			            case 0:
				            // Code 0 means this client version is accepted. It marks sign-in done
				            // and stores the server's highest openable episode.
				            GameFlow.Flow.bLogin = true;
				            GameFlow.Flow.bGoogleLoginCheck = true;
				            GameFlow.Flow.EpisodeOpenMax = reqData.resultData;
				            // When the count of opened episodes equals the server maximum, the
				            // entry at that index is set to 0. For example, with max 5 and count
				            // 5, EpisodeType[5] becomes 0, which needs the list to hold at least 6
				            // entries.
				            if(GameFlow.Flow.OpenEpisodeCount == GameFlow.Flow.EpisodeOpenMax)
					            GameFlow.Flow.EpisodeType[GameFlow.Flow.OpenEpisodeCount] = 0;
				            // Sign-in is done: the title's colliders come on, as StartSceneBlink does offline.
				            GameFlow.Flow.canvas_logostart.ColliderObj[0].enabled = true;
				            GameFlow.Flow.canvas_logostart.ColliderObj[1].enabled = true;
				            GameFlow.Flow.canvas_logostart.ColliderObj[2].enabled = true;
				            // The episode-select scene starts only after this reply. It is looked
				            // up by the name "EpisodeSelectSceneObj", so that object must be
				            // active in the loaded scene.
				            GameObject.Find("EpisodeSelectSceneObj").GetComponent<EpisodeSelectScene>().StartScene();
				            break;
			            // 실패
			            default:
                            // Any nonzero code gives the update message. The popup's button is
                            // rewired to UpdateShop, so tapping it opens the store page.
                            if (GameFlow.Flow.canvas_Login != null)
                            {
                                GameFlow.Flow.canvas_Login.ChaObj.SetActive(false);
                            }

                            stInfo = GameFlow.GetStringTex("msgUpdate");
				            stBtn1 = GameFlow.GetStringTex("btnOk");
                            if (GameFlow.Flow.canvas_Popup == null)
                            {
                                GameObject PopupObj = GameObject.Find("Canvas").GetComponent<CanvasBase>().canvas_Popup.gameObject;
                                // The popup's scale is set only when it is first found and cached,
                                // so whichever reply creates it fixes its size. That is 2 here, in
                                // request 12 and in RequestError, and 3 in the episode and
                                // purchase cases.
                                PopupObj.transform.localScale = new Vector3(2, 2, 1);
                                PopupObj.name = PopupObj.name.Replace("(Clone)", string.Empty);
                                GameFlow.Flow.canvas_Popup = PopupObj.GetComponent<Canvas_Popup>();
                            }
                            GameFlow.Flow.canvas_Popup.gameObject.SetActive(true);
                            GameFlow.Flow.canvas_Popup.SetPopup(0, 0, stBtn1, stInfo, string.Empty, string.Empty, string.Empty, Canvas_Popup.OpenPopupType.Normal);

                            // Clearing listeners first makes the button run only the handler added
                            // next. Without it, handlers added by earlier replies, such as
                            // UpdateShop or Close, would fire as well.
                            GameFlow.Flow.canvas_Popup.BtnMessage[0].GetComponent<Button>().onClick.RemoveAllListeners();
                            GameFlow.Flow.canvas_Popup.BtnMessage[0].GetComponent<Button>().onClick.AddListener(UpdateShop);
				            break;
		            }
	            } break;
	            // 광고 스톤 얻기
	            case 12: {
		            ReqData<int> reqData = JsonUtility.FromJson<ReqData<int>>(www.text);

		            switch (reqData.code)
		            {
			            // 성공
			            case 0:
				            // The ad reward sets GameFlow.GamePoint directly and does not go
				            // through userData or ServerData.
				            GameFlow.Flow.GamePoint = reqData.resultData;
                            stInfo = GameFlow.GetStringTex("msgAddAdsPoint");
				            stBtn1 = GameFlow.GetStringTex("btnOk");
                            if (GameFlow.Flow.canvas_Popup == null)
                            {
                                GameObject PopupObj = GameObject.Find("Canvas").GetComponent<CanvasBase>().canvas_Popup.gameObject;
                                PopupObj.transform.localScale = new Vector3(2, 2, 1);
                                PopupObj.name = PopupObj.name.Replace("(Clone)", string.Empty);
                                GameFlow.Flow.canvas_Popup = PopupObj.GetComponent<Canvas_Popup>();
                            }
                            GameFlow.Flow.canvas_Popup.gameObject.SetActive(true);
                            GameFlow.Flow.canvas_Popup.SetPopup(0, 0, stBtn1, stInfo, string.Empty, string.Empty, string.Empty, Canvas_Popup.OpenPopupType.Normal);

                            GameFlow.Flow.canvas_Popup.BtnMessage[0].GetComponent<Button>().onClick.RemoveAllListeners();
                            GameFlow.Flow.canvas_Popup.BtnMessage[0].GetComponent<Button>().onClick.AddListener(Close);
				            break;
			            default:
				            break;
		            }
	            } break;
	            // 법원 만족도 포인트
	            case 13: {
		            ReqData<int> reqData = JsonUtility.FromJson<ReqData<int>>(www.text);

		            switch (reqData.code)
		            {
			            // 성공
			            case 0:
				            // GameComment is set to 1 for both success and failure, and GradePoint
				            // is told which one happened. Only success updates the points.
				            GameFlow.Flow.GamePoint = reqData.resultData;
				            GameFlow.Flow.GameComment = 1;
				            GameFlow.Flow.canvas_Login.canvas_Court.GradePoint(true);
				            break;
			            // 실패
			            case 1:
				            GameFlow.Flow.GameComment = 1;
				            GameFlow.Flow.canvas_Login.canvas_Court.GradePoint(false);
				            break;
			            default:
				            break;
		            }
	            } break;
	            // 회원탈퇴
	            case 14: {
		            ReqData<int> reqData = JsonUtility.FromJson<ReqData<int>>(www.text);

		            switch (reqData.code)
		            {
			            // 성공
			            case 0:
				            ((GooglePlayGames.PlayGamesPlatform)Social.Active).SignOut();
				            // On withdrawal, the per-UID "EndAds" preference and the stored "id"
				            // are emptied, GPGS auto-login is turned back on, and the login UI
				            // returns to its first mode.
				            PlayerPrefs.SetString(GameFlow.Flow.UID + "EndAds", string.Empty);
				            GPGSManager.Instance.bLogin = false;
				            GPGSManager.Instance.bAutoLogin = true;
				            GameFlow.Flow.canvas_Popup.gameObject.SetActive(false);
				            GameFlow.Flow.canvas_Login.canvas_Option.gameObject.SetActive(false);
				            GameFlow.Flow.canvas_Login.ChaObj.SetActive(true);
				            GameFlow.Flow.canvas_Login.Ani.Play("login_ani_onebtn_nomal", -1);
                            GameFlow.Flow.canvas_Login.ChaObjtext.text = string.Format(GameFlow.GetStringTex("msgLogin"), GameFlow.GetStringTex("btnLogin"));
                            GameFlow.Flow.canvas_Login.OptionBtn.SetActive(false);
				            GameFlow.Flow.OutGameStep = 0;
				            // With "id" empty, the next Awake reads an empty userId, so
				            // UserIDCheck fails and every request except MaxEpisodeClick is
				            // skipped until an id is stored again.
				            PlayerPrefs.SetString("id", string.Empty);
				            GameFlow.Flow.bGoogleLogin = false;
				            GameFlow.Flow.bSetCheck = false;
				            GameFlow.Flow.bGoogleLoginCheck = false;
				            GameFlow.Flow.canvas_Login.Mode[0].SetActive(true);
				            GameFlow.Flow.canvas_Login.Mode[1].SetActive(false);
                            GameFlow.Flow.canvas_Login.gameObject.SetActive(false);
                            // The episode type list is emptied before GameFlow.Loading runs, so no
                            // episode state carries over to the next account.
                            GameFlow.Flow.EpisodeType.Clear();
				            GameFlow.Flow.canvas_Login.bChaObjClick = false;
				            GameFlow.Flow.Loading();
				            break;
			            // 실패
			            default:
				            break;
		            }
	            } break;
                case 20:
                    {   // 구글 receipt보내서 iap 검증
                        // Purchase check of a store receipt. The reply is the new point total,
                        // which is written to userData and ServerData.
                        ReqData<int> reqData = JsonUtility.FromJson<ReqData<int>>(www.text);
                        switch (reqData.code)
                        {
                            // 충전 성공
                            case 0:
                                userData.gamepoint = reqData.resultData;
                                ServerData.Instance.SetGamePoint(reqData.resultData);
                                    
                                // The success text puts in the name of the bought item from
                                // CourtData at row ShopItemCount. That row must exist, or the
                                // lookup fails before the popup shows.
                                stInfo = string.Format(GameFlow.GetStringTex("msgBuySuccess"), CsvLoading.Csv.CourtData[GameFlow.Flow.ShopItemCount]["name"].ToString());
                                stBtn1 = GameFlow.GetStringTex("btnOk");
                                if (GameFlow.Flow.canvas_Popup == null)
                                {
                                    GameObject PopupObj = GameObject.Find("Canvas").GetComponent<CanvasBase>().canvas_Popup.gameObject;
                                    PopupObj.transform.localScale = new Vector3(3, 3, 1);
                                    PopupObj.name = PopupObj.name.Replace("(Clone)", string.Empty);
                                    GameFlow.Flow.canvas_Popup = PopupObj.GetComponent<Canvas_Popup>();
                                }
                                GameFlow.Flow.canvas_Popup.gameObject.SetActive(true);
                                GameFlow.Flow.canvas_Popup.SetPopup(0, 0, stBtn1, stInfo, string.Empty, string.Empty, string.Empty, Canvas_Popup.OpenPopupType.Normal);

                                GameFlow.Flow.canvas_Popup.BtnMessage[0].GetComponent<Button>().onClick.RemoveAllListeners();
                                GameFlow.Flow.canvas_Popup.BtnMessage[0].GetComponent<Button>().onClick.AddListener(Close);
                                break;
                            // 가짜 영수증
                            case 1:
                                // Codes 1 and 99 show fixed literal texts, not localized ones. Any
                                // other code shows nothing.
                                stInfo = "가짜 영수증";
                                stBtn1 = GameFlow.GetStringTex("btnOk");
                                if (GameFlow.Flow.canvas_Popup == null)
                                {
                                    GameObject PopupObj = GameObject.Find("Canvas").GetComponent<CanvasBase>().canvas_Popup.gameObject;
                                    PopupObj.transform.localScale = new Vector3(3, 3, 1);
                                    PopupObj.name = PopupObj.name.Replace("(Clone)", string.Empty);
                                    GameFlow.Flow.canvas_Popup = PopupObj.GetComponent<Canvas_Popup>();
                                }
                                GameFlow.Flow.canvas_Popup.gameObject.SetActive(true);
                                GameFlow.Flow.canvas_Popup.SetPopup(0, 0, stBtn1, stInfo, string.Empty, string.Empty, string.Empty, Canvas_Popup.OpenPopupType.Normal);

                                GameFlow.Flow.canvas_Popup.BtnMessage[0].GetComponent<Button>().onClick.RemoveAllListeners();
                                GameFlow.Flow.canvas_Popup.BtnMessage[0].GetComponent<Button>().onClick.AddListener(Close);
                                break;
                            // 영수증 없거나 accessToken 오류
                            case 99:
                                stInfo = "영수증 없거나 accussToken 오류";
                                stBtn1 = GameFlow.GetStringTex("btnOk");
                                if (GameFlow.Flow.canvas_Popup == null)
                                {
                                    GameObject PopupObj = GameObject.Find("Canvas").GetComponent<CanvasBase>().canvas_Popup.gameObject;
                                    PopupObj.transform.localScale = new Vector3(3, 3, 1);
                                    PopupObj.name = PopupObj.name.Replace("(Clone)", string.Empty);
                                    GameFlow.Flow.canvas_Popup = PopupObj.GetComponent<Canvas_Popup>();
                                }
                                GameFlow.Flow.canvas_Popup.gameObject.SetActive(true);
                                GameFlow.Flow.canvas_Popup.SetPopup(0, 0, stBtn1, stInfo, string.Empty, string.Empty, string.Empty, Canvas_Popup.OpenPopupType.Normal);

                                GameFlow.Flow.canvas_Popup.BtnMessage[0].GetComponent<Button>().onClick.RemoveAllListeners();
                                GameFlow.Flow.canvas_Popup.BtnMessage[0].GetComponent<Button>().onClick.AddListener(Close);
                                break;
                        }

                        break;
                    }


            }
        }
        // The WWW object is disposed only after its text has been parsed and handled.
        www.Dispose();
    }

    /// <summary>
    /// Only request 0 (login) reacts to errors. Failures of every other request are dropped with no
    /// message.
    /// </summary>
    public void RequestError(int netId)
    {
        switch(netId)
        {
            case 0:
		        // The popup is shown only while GameFlow exists, so a login error that comes back
		        // before GameFlow is set up is ignored.
		        if(GameFlow.Flow != null)
		        {
			        Debug.LogError(GameFlow.GetStringTex("msgConnectRetry"));
                    string msgText = string.Format(GameFlow.GetStringTex("msgConnectRetry"));
                    string btnText = GameFlow.GetStringTex("btnOk");
                    if (GameFlow.Flow.canvas_Popup == null)
                {
                        GameObject PopupObj = GameObject.Find("Canvas").GetComponent<CanvasBase>().canvas_Popup.gameObject;
                        PopupObj.transform.localScale = new Vector3(2, 2, 1);
                        PopupObj.name = PopupObj.name.Replace("(Clone)", string.Empty);
                        GameFlow.Flow.canvas_Popup = PopupObj.GetComponent<Canvas_Popup>();
                    }
                    GameFlow.Flow.canvas_Popup.gameObject.SetActive(true);
                    // The retry popup uses type eLogin and a Close button. bServerLogin is reset
                    // so the client counts as logged out until a new login succeeds.
                    GameFlow.Flow.canvas_Popup.SetPopup(0, 0, btnText, msgText, string.Empty, string.Empty, string.Empty, Canvas_Popup.OpenPopupType.eLogin);

                    GameFlow.Flow.canvas_Popup.BtnMessage[0].GetComponent<Button>().onClick.RemoveAllListeners();
                    GameFlow.Flow.canvas_Popup.BtnMessage[0].GetComponent<Button>().onClick.AddListener(Close);

                    GameFlow.Flow.bServerLogin = false;
			        // The aim arrow is turned back on with a null argument, so the player can aim
			        // at the login control again.
			        GameFlow.Flow.AimManager.ArrowActive(true, null);
		        }

	        break;
	        default:
	        break;
        }
    }

    /// <summary>
    /// Button handler set by request 11's update popup. It plays the pop sound, keeps the popup
    /// open and opens the app's store listing on the device.
    /// </summary>
    private void UpdateShop()
    {
        SoundManager.Audio.SoundPlay(3, "sfx_pop");
        GameFlow.Flow.canvas_Popup.gameObject.SetActive(true);
        Application.OpenURL("market://details?id=com.TALLETIX.TheLost");
    }

    /// <summary>
    /// Shared button handler for one-button popups. It plays the pop sound on channel 3 and hides
    /// the cached popup.
    /// </summary>
    private void Close()
    {
        SoundManager.Audio.SoundPlay(3, "sfx_pop");
        GameFlow.Flow.canvas_Popup.gameObject.SetActive(false);
    }

    //=====================================
    public void LoginClick()
    {
        if (UserIDCheck() == true)
        {
            // Sends the stored UID to the editor login endpoint. The reply is handled as request
            // 0, like LoginClick(string code).
            address = ip + "logineditor";
            resData.Clear();
            resData.Add("UID", userId);

            post(0);
        }
    }

    public void LoginClick(string code)
    {
        if (UserIDCheck() == true)
        {
            // Sends a sign-in code for the server to check. It still needs a non-empty userId, so
            // it sends nothing until an id is stored.
            address = ip + "login";
            resData.Clear();
            resData.Add("code", code);

            post(0);
        }
    }

    public void TutorialClick()
    {
        if (UserIDCheck() == true)
        {
            address = ip + "tutorial";
            resData.Clear();
            resData.Add("UID", userId);

            post(1);
        }
    }

    /// <summary>
    /// Success and failure go to different endpoints and reply ids: 2 shows the congratulation
    /// panel, 3 shows the fail panel or resets the episode.
    /// </summary>
    public void EpClearClick(bool isSuccess)
    {
        if (UserIDCheck() == true)
        {
            if (isSuccess)
            {
                address = ip + "episode/clear/success";
                resData.Clear();
                resData.Add("UID", userId);

                post(2);
            }
            else
            {
                address = ip + "episode/clear/fail";
                resData.Clear();
                resData.Add("UID", userId);

                post(3);
            }
        }
    }

    public void EpOpenCostClick(int ep)
    {
        if (UserIDCheck() == true)
        {
            // The episode is recorded in GameFlow before the request is sent, so it is already set
            // whatever the cost reply turns out to be.
            GameFlow.Flow.Episode = ep;

            address = ip + "episode/open/cost";
            resData.Clear();
            resData.Add("UID", userId);
            resData.Add("episode", string.Format("{0}", ep));

            post(8);
        }
    }

    public void EpOpenClick()
    {
        if (UserIDCheck() == true)
        {
            // Only UID is sent; the request names no episode.
            address = ip + "episode/open";
            resData.Clear();
            resData.Add("UID", userId);

            post(4);
        }
    }

    public void EpProgressCostClick(int ep)
    {
        // Also needs an episode selected: EpidsodeCheck fails when nSelect is negative.
        if (UserIDCheck() == true && EpidsodeCheck() == true)
        {
            GameFlow.Flow.Episode = ep;

            address = ip + "episode/progress/cost";
            resData.Clear();
            resData.Add("UID", userId);
            resData.Add("episode", string.Format("{0}", ep));

            post(9);
        }
    }

    public void EpProgressClick(int ep)
    {
        if (UserIDCheck() == true && EpidsodeCheck() == true)
        {
            address = ip + "episode/progress";
            resData.Clear();
            resData.Add("UID", userId);
            resData.Add("episode", string.Format("{0}", ep));

            post(6);
        }
    }


    public void StoreClick()
    {
        if (UserIDCheck() == true)
        {
            address = ip + "store/first";
            resData.Clear();
            resData.Add("UID", userId);

            post(5);
        }
    }

    public void SuspectCost()
    {
        if (UserIDCheck() == true)
        {
            address = ip + "suspect/cost";
            resData.Clear();
            resData.Add("UID", userId);

            post(10);
        }
    }

    public void Suspect()
    {
        if (UserIDCheck() == true)
        {
            address = ip + "suspect";
            resData.Clear();
            resData.Add("UID", userId);

            post(7);
        }
    }

    public void ItemBuy(string receipt)
    {
        if(UserIDCheck() == true)
        {
            address = ip + "googleiap";
            resData.Clear();
            resData.Add("UID", userId);
            // The receipt string goes to the server unchanged as the "receipt" field. The reply is
            // handled as request 20.
            resData.Add("receipt", string.Format("{0}", receipt));

            post(20);
        }   
    }

    public void OAuth2()
    {
        
        if (UserIDCheck() == true)
        {
            // OAuth2 토큰 재발급
            address = ip + "google/token/request";
            // Built without a form, so this WWW sends a GET to the token endpoint with no fields.
            WWW www = new WWW(address);
            // No handler reads the token; 15 is an id no case takes, so the costs (8) stay.
            StartCoroutine(WaitForRequest(15, www));
        }
    }

    public void MaxEpisodeClick()
    {
        // Needs no stored id: only the game version is sent, so this request can run before
        // sign-in. Request 11 decides between starting the scene and asking the player to update.
        address = ip + "gameData/maxEpisode";
        resData.Clear();
        resData.Add("ver", GameFlow.Flow.gameversion);

        post(11);
    }

    public void AdvertisementClick()
    {
        if(UserIDCheck() == true)
        {
            address = ip + "gameData/advertisement";
            resData.Clear();
            resData.Add("UID", userId);

            post(12);
        }
        
    }

    public void CommentClick()
    {
        if (UserIDCheck() == true)
        {
            address = ip + "gameData/comment";
            resData.Clear();
            resData.Add("UID", userId);

            post(13);
        }
        
    }

    public void DropoutClick()
    {
        if (UserIDCheck() == true)
        {
            address = ip + "withdrawal";
            resData.Clear();
            resData.Add("UID", userId);
            
            post(14);
        }
    }
    //======================================
    public bool UserIDCheck()
    {
        // userId comes from PlayerPrefs or from the login reply. An empty id blocks every request
        // method that checks it.
        if (userId.Length > 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public bool EpidsodeCheck()
    {
        // True for any selection index of 0 or more. A negative nSelect blocks the episode
        // progress requests.
        if (GameFlow.Flow.nSelect >= 0)
        {
            return true;
        }

        return false;
    }
}
