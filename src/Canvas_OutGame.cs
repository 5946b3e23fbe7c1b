using UnityEngine;

//아웃게임 관리 클래스
public class Canvas_OutGame : MonoBehaviour {	
	// Use this for initialization
	void Start ()
    {        
	}
	
	// Update is called once per frame
	// After the loading page (OutGameStep 1) the fiction notice shows; when it ends (OutGameStep 2)
	// the loading screen gives way to the login screen.
	void Update ()
    {	
		if(GameFlow.Flow.OutGameStep == 1)
		{
			if(GameFlow.Flow.canvas_Logo == null)
				GameFlow.Flow.canvas_Logo = GameObject.Find("Canvas").GetComponent<CanvasBase>().canvas_Logo;
			GameFlow.Flow.canvas_Logo.gameObject.SetActive(true);
		}
		else if(GameFlow.Flow.OutGameStep == 2 || (GameFlow.Flow.OutGameStep == 3 && GameFlow.Flow.canvas_Login == null))
		{
			// Step 3 with no login screen: back from the lobby, to the shop where it sent the player.
			GameFlow.Flow.OutGameStep = 3;
			if(GameFlow.Flow.canvas_Loading != null)
				GameFlow.Flow.canvas_Loading.gameObject.SetActive(false);
			GameFlow.Flow.canvas_Login = GameObject.Find("Canvas").GetComponent<CanvasBase>().canvas_Login;
			GameFlow.Flow.canvas_Login.gameObject.SetActive(true);
			if(GameFlow.Flow.ChargeGamePoint)
			{
				GameFlow.Flow.ChargeGamePoint = false;
				GameFlow.Flow.canvas_Login.ClickCourt();
			}
		}
	}
}
