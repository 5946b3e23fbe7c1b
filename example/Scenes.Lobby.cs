using UnityEngine;

/// <summary>The VR lobby "Office1": the title menu, the office with its computer, the episode board and its info panel.</summary>
public static partial class Scenes
{
	static void RegisterLobby()
	{
		Scene("Office1", Office1);
	}

	static void Office1()
	{
		Instantiate("Prefabs/Gvr");
		CanvasBase canvas = Canvas("canvas_Popup_2", "canvas_Option_2");
		GazeNames(canvas);

		// The title menu: its three colliders are the gazed Start, Option and EXIT.
		Canvas_LogoStart logo = canvas.canvas_logostart;
		logo.transform.position = new Vector3(0, 0, 3);
		Gazed(logo.ColliderObj[0].gameObject, "Start");
		Gazed(logo.ColliderObj[1].gameObject, "Option");
		Gazed(logo.ColliderObj[2].gameObject, "EXIT");

		// The office, shown by StartOffice; the home button's marker is up from the start.
		EpisodeSelectScene scene = Make<EpisodeSelectScene>(null, "EpisodeSelectSceneObj");
		scene.transform.position = new Vector3(0, 0, 4);
		scene.obj = null;
		scene.BaseObj.SetActive(false);
		scene.OfficeObj.SetActive(false);
		Child(scene.BaseObj, "HomeBtn");
		GameObject computer = Child(scene.OfficeObj, "ComputerCollider", true);
		scene.colliderObj[0] = logo.ColliderObj[0];
		scene.colliderObj[1] = logo.ColliderObj[1];
		scene.colliderObj[2] = logo.ColliderObj[2];
		scene.colliderObj[3] = computer.GetComponent<BoxCollider>();

		Canvas_Start start = Make<Canvas_Start>(null, "canvas_Start");
		Gazed(start.StartObj[0], "StartButton");
		start.StartObj[1].SetActive(false);
	}

	/// <summary>
	/// The gazed buttons of the lobby's panels, named as AimManager compares them: the popup's
	/// Close (one button) or Confirmation and Cancel (two), the option toggles, the board's cards,
	/// arrows and back buttons, the info panel's profiles and Select.
	/// </summary>
	public static void GazeNames(CanvasBase canvas)
	{
		Canvas_Popup popup = canvas.canvas_Popup;
		Gazed(popup.BtnMessage[0], "Close");
		Gazed(popup.BtnMessage[1], "Confirmation");
		Gazed(popup.BtnMessage[2], "Cancel");
		PopupRows(popup);
		popup.BGSprite.gameObject.AddComponent<BoxCollider>();

		GameObject option = canvas.canvas_Option.gameObject;
		Child(option, "BGSound", true);
		Child(option, "EffectSound", true);
		Child(option, "VoiceSound", true);
		Child(option, "Close", true);

		Canvas_Button buttons = canvas.canvas_Button;
		Child(buttons.ButtonObj[0], "BackBtn", true);
		Child(buttons.ButtonObj[1], "BackBtn", true);
		Child(buttons.ButtonObj[1], "LobbyBtn", true);
		Child(buttons.ButtonObj[2], "EpisodeBackBtn", true);
		Child(buttons.ButtonObj[2], "LobbyBtn", true);
		Gazed(canvas.canvas_HomeBtn.ButtonObj, "LobbyBtn");

		Canvas_EpisodeSelect board = canvas.canvas_EpisodeSelect;
		for (int i = 0; i < 3; i++)
		{
			board.episode[i] = Make<Canvas_Episode>(board.gameObject, "Epc_Episode" + i);
			board.EpisodeColliderObj[i] = Child(board.episode[i].gameObject, "Episode", true);
		}
		Gazed(board.MoveObj[0], "LeftSprite");
		Gazed(board.MoveObj[1], "RightSprite");

		Canvas_EpisodeInfo info = canvas.canvas_EpisodeInfo;
		for (int i = 0; i < 5; i++)
		{
			info.EpisodePersonObj[i] = Make<Canvas_PersonInfo>(info.gameObject, "Profile").gameObject;
			info.EpisodeInfoColliderObj[i] = Gazed(info.EpisodePersonObj[i], "Profile");
		}
		info.EpisodeInfoColliderObj[5] = Gazed(info.BtnObj, "Select");
		info.EpisodeInfoColliderObj[6].AddComponent<BoxCollider>();
	}

	/// <summary>A popup's buttons and texts under their rows, where they show and hide with them.</summary>
	static void PopupRows(Canvas_Popup popup)
	{
		Under(popup.BtnType[0], popup.BtnMessage[0], popup.BtnType_1.gameObject);
		Under(popup.BtnType[1], popup.BtnMessage[1], popup.BtnMessage[2], popup.BtnType_2[0].gameObject, popup.BtnType_2[1].gameObject);
		Under(popup.InfoType[0], popup.InfoType_1.gameObject);
		Under(popup.InfoType[1], popup.InfoType_2[0].gameObject, popup.InfoType_2[1].gameObject);
	}

	/// <summary>Moves objects under a parent, where they show and hide with it.</summary>
	static void Under(GameObject parent, params GameObject[] objects)
	{
		foreach (GameObject go in objects)
			go.transform.parent = parent.transform;
	}
}
