using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The episodes: "Episode00"+no (a case as the lobby starts it), "EpisodeScene" (which loads that
/// scene from the episode's asset bundle) and the ep_id scene (whose case BundleLoad downloads).
/// A case holds its waypoints, a "raycast_signN" for each of its EvidenceData rows and the
/// CameraManager wired to them; its "Canvas" holds the in-game menu, the evidence list, the case
/// file, the point-out and the result screens.
/// </summary>
public static partial class Scenes
{
	static void RegisterEpisodes()
	{
		// The scenes are named by the rows of EpisodeData, read here as the game reads the table.
		string[] lines = Resources.Load<TextAsset>("Data/EpisodeData").text.Replace("\r", string.Empty).Split('\n');
		int no = Array.IndexOf(lines[0].Split(','), "no");
		int epId = Array.IndexOf(lines[0].Split(','), "ep_id");
		for (int i = 1; i < lines.Length; i++)
		{
			if (lines[i] == string.Empty)
				continue;
			string[] cells = lines[i].Split(',');
			string id = cells[epId];
			Scene("Episode00" + cells[no], () => Episode(id, true));
			Scene(id, () => Episode(id, false));
			// The bundle named by ep_id holds the case under the same name.
			Engine.RegisterPrefab(id, () => Case(id));
		}
		Scene("EpisodeScene", () => Make<EpisodeBundleLoad>(null, "EpisodeBundleLoad"));
	}

	/// <summary>An episode: the rig, the in-game canvases, and the case itself or the BundleLoad that downloads it.</summary>
	static void Episode(string id, bool withCase)
	{
		if (GameObject.Find("SoundResources") == null)
			Instantiate("Prefabs/SoundResources");
		Instantiate("Prefabs/Gvr");
		Make<Camera_Manager>(null, "Camera_Manager");
		InGameCanvas();
		if (withCase)
		{
			Case(id);
		}
		else
		{
			BundleLoad load = Make<BundleLoad>(null, "BundleLoad");
			load.stName = id;
			load.bundleURL = Game.Server.Url + "AssetBundle/Android/";
		}
	}

	/// <summary>
	/// The case of ep_id: a waypoint for each room its evidence lies in (ev_no / 100), the pieces
	/// (one with a 3D model, ani_type not 0, is carried: it has a child "Object"), the
	/// EvidenceSearchObj, and the CameraManager with its arrays wired to them.
	/// </summary>
	static GameObject Case(string id)
	{
		List<Dictionary<string, object>> rows = CsvLoading.Csv.EvidenceData.FindAll(r => r["ep_id"].ToString() == id);
		GameObject root = new GameObject("Case" + id);
		GameObject manager = Child(root, "CameraManager");
		ColliderActive colliders = manager.AddComponent<ColliderActive>();
		Wire(manager.AddComponent<ArrowGuide>());
		manager.AddComponent<CameraBez_Manager>();
		// The camera paths: no "<start>to<end>" path is laid, so every move takes the "non" one.
		Child(root, "non").AddComponent<CameraPathBezierAnimator>();

		// The player stands at the middle, looking ahead at nothing; the pieces lie around on a
		// wide circle at eye height, the waypoints on the floor close by.
		float step = 360f / (rows.Count + 2);
		colliders.EvidenceSearchObj = Around(root, "EvidenceSearchObj", -step, 0, 10);
		int rooms = 0;
		for (int i = 0; i < rows.Count; i++)
		{
			int evNo = int.Parse(rows[i]["ev_no"].ToString());
			rooms = Math.Max(rooms, evNo / 100);
			GameObject piece = Around(root, "raycast_sign" + evNo, step * (i + 1), 0, 10);
			piece.AddComponent<MeshRenderer>();
			if (rows[i]["ani_type"].ToString() != "0")
				Child(piece, "Object").transform.localPosition = Vector3.zero;
			colliders.ColliderObj[i] = piece;
			colliders.EffectObj[i] = Child(piece, "Effect");
			colliders.EffectObj[i].SetActive(false);
		}
		for (int i = 0; i < rooms; i++)
		{
			GameObject waypoint = Around(root, "waypoint" + (i + 1), 60f * i - 90f, -1, 1);
			colliders.WayPointObj[i] = waypoint;
			colliders.WayPointChildObj[i] = Child(waypoint, "way_point_ani");
			colliders.WayPointChildObj[i].SetActive(false);
		}
		colliders.CameraManagerObj = manager;
		colliders.TutorialWaypointObj = Child(manager, "TutorialWaypointObj");
		colliders.TutorialEvidenceObj = Child(manager, "TutorialEvidenceObj");
		return root;
	}

	/// <summary>A gazed object around the player: azimuth in degrees from straight ahead, height and distance.</summary>
	static GameObject Around(GameObject parent, string name, float azimuth, float height, float distance)
	{
		GameObject go = Child(parent, name, true);
		float a = azimuth * Mathf.Deg2Rad;
		go.transform.position = new Vector3((float)Math.Sin(a) * distance, height, (float)Math.Cos(a) * distance);
		return go;
	}

	/// <summary>
	/// The "Canvas" of an episode, with the lobby's gazed names and the in-game ones: the menu
	/// (GameMenu, its Menu, Evidence, PointOut, EpisodeScene), the evidence list (Evidence1-16 and
	/// its Menu), and the result screens' buttons.
	/// </summary>
	static CanvasBase InGameCanvas()
	{
		CanvasBase canvas = Canvas("canvas_Popup_2", "canvas_Option_2");
		GazeNames(canvas);

		Canvas_InGameMenu menu = canvas.canvas_InGameMenu;
		InRow(menu.gameObject, Gazed(menu.BaseMenuObj, "GameMenu"));
		InRow(menu.gameObject, Gazed(menu.BaseMenuObj2, "GameMenu2"));
		menu.BaseMenuObj2.SetActive(false);
		InRow(menu.gameObject, menu.MenuObj);
		menu.MenuObj.SetActive(false);
		InRow(menu.MenuObj, Child(menu.MenuObj, "Menu", true), Child(menu.MenuObj, "Evidence", true), Child(menu.MenuObj, "PointOut", true), Child(menu.MenuObj, "EpisodeScene", true));

		InRow(menu.gameObject, menu.EvidenceObj);
		menu.EvidenceObj.SetActive(false);
		Canvas_Evidence list = menu.EvidenceObj.AddComponent<Canvas_Evidence>();
		for (int i = 0; i < 16; i++)
		{
			// Four cards a line, below the list's Menu (its close button).
			list.EvidenceObj[i] = Child(menu.EvidenceObj, "Slot" + (i + 1));
			list.EvidenceObj[i].transform.localPosition = new Vector3((i % 4 - 1.5f) * 0.2f, -0.2f * (i / 4 + 1), 0);
			GameObject card = Child(list.EvidenceObj[i], "Evidence" + (i + 1), true);
			card.transform.localPosition = Vector3.zero;
			card.AddComponent<Canvas_EvidenceInfo>();
			list.Evidence[i] = card.GetComponent<Image>();
		}
		InRow(menu.EvidenceObj, Child(menu.EvidenceObj, "Menu", true));

		InRow(canvas.canvas_ArrestFail.gameObject, Child(canvas.canvas_ArrestFail.gameObject, "RePointOut", true), Child(canvas.canvas_ArrestFail.gameObject, "EpisodeGiveUp", true));
		foreach (Canvas_ArrestSucessBase report in new Canvas_ArrestSucessBase[] { canvas.canvas_ArrestSucess_EP1, canvas.canvas_ArrestSucess_EP2, canvas.canvas_ArrestSucess_EP3 })
			InRow(report.gameObject, Child(report.gameObject, "EpisodeEnd", true), Child(report.gameObject, "Close", true));
		return canvas;
	}

	/// <summary>Lays objects side by side in the middle of a panel, far enough apart for the gaze.</summary>
	static void InRow(GameObject panel, params GameObject[] objects)
	{
		for (int i = 0; i < objects.Length; i++)
		{
			objects[i].transform.parent = panel.transform;
			objects[i].transform.localPosition = new Vector3((i - (objects.Length - 1) / 2f) * 0.3f, 0, 0);
		}
	}
}
