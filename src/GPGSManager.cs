using UnityEngine;
using System.Collections;
using GooglePlayGames;

/// <summary>
/// Google Play Games sign-in: keeps the player id in PlayerPrefs "id", then logs in to the game
/// server (online) or goes on with the local data.
/// </summary>
public class GPGSManager : MonoBehaviour {

	static GPGSManager instance;

	public bool bAutoLogin;
	public bool bLogin;

	private string authCode;

	/// <summary>
	/// Lazily creates a persistent object the first time it is accessed and keeps it across scene
	/// loads.
	/// </summary>
	public static GPGSManager Instance
	{
		get {
			if(instance == null) {
				GameObject tempObj = new GameObject("GPGSManager");
				instance = tempObj.AddComponent<GPGSManager>();
				DontDestroyOnLoad(tempObj);
			}
			return instance;
		}
	}

	public void InitializeGPGS()
	{
		PlayGamesPlatform.Activate();
	}

	public void LoginGPGS()
	{
		// The intro and the local mode reach here without InitializeGPGS.
		InitializeGPGS();

		Social.localUser.Authenticate((bool success) => {
			// 실패: 재시도 팝업 (its button signs in again). It is the lobby's popup; on the login
			// screen the button that asked stays there to ask again.
			if(!success) {
				if(GameObject.Find("EpisodeSelectSceneObj") != null) {
					TheLostServer.Instance.RequestError(0);
				}
				return;
			}

			bLogin = true;
			GameFlow.Flow.bLogin = true;
			// TheLostServer reads "id" once, when it is first made.
			PlayerPrefs.SetString("id", Social.localUser.id);

			if(!GameFlow.Flow.bLocalData) {
				authCode = PlayGamesPlatform.Instance.GetServerAuthCode();
				StopCoroutine("ServerLogin");
				StartCoroutine("ServerLogin");
			} else {
				LocalData.Instance.SetLocalData();
			}

			// 로그인 화면 다음 단계
			if(GameFlow.Flow.canvas_UserAgreements != null && GameFlow.Flow.canvas_UserAgreements.gameObject.activeSelf) {
				GameFlow.Flow.canvas_UserAgreements.LoginSelect();
			}
		});
	}

	// The version check waits for the server login, whose data its answer reads (TheLostServer, netId 11).
	IEnumerator ServerLogin()
	{
		GameFlow.Flow.bServerLogin = false;
		TheLostServer.Instance.LoginClick(authCode);
		while(!GameFlow.Flow.bServerLogin) {
			yield return null;
		}

		// Its answer opens the lobby, which only the lobby scene holds.
		if(GameObject.Find("EpisodeSelectSceneObj") != null) {
			TheLostServer.Instance.MaxEpisodeClick();
		}
	}

	public void LogoutGPGS()
	{
		((PlayGamesPlatform)Social.Active).SignOut();
		bLogin = false;
		bAutoLogin = true;
		PlayerPrefs.SetString("id", string.Empty);
		GameFlow.Flow.bLogin = false;
		GameFlow.Flow.bGoogleLogin = false;
		GameFlow.Flow.bGoogleLoginCheck = false;
		GameFlow.Flow.EpisodeType.Clear();

		// The login screen goes back to its start, as after a drop out (TheLostServer, netId 14).
		// Canvas_Login.ClickLogOut comes without the popup and the option panel.
		if(GameFlow.Flow.canvas_Popup != null) {
			GameFlow.Flow.canvas_Popup.gameObject.SetActive(false);
		}
		if(GameFlow.Flow.canvas_Login.canvas_Option != null) {
			GameFlow.Flow.canvas_Login.canvas_Option.gameObject.SetActive(false);
		}
		GameFlow.Flow.canvas_Login.ChaObj.SetActive(true);
		GameFlow.Flow.canvas_Login.Ani.Play("login_ani_onebtn_nomal", -1);
		GameFlow.Flow.canvas_Login.ChaObjtext.text = string.Format(GameFlow.GetStringTex("msgLogin"), GameFlow.GetStringTex("btnLogin"));
		GameFlow.Flow.canvas_Login.OptionBtn.SetActive(false);
		GameFlow.Flow.canvas_Login.LoginBtn.SetActive(true);
		GameFlow.Flow.canvas_Login.Mode[0].SetActive(true);
		GameFlow.Flow.canvas_Login.Mode[1].SetActive(false);
	}
}
