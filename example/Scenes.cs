using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What each scene and prefab holds, in place of the Unity scenes (which are not written): the
/// objects the scripts find by name, with the project's components on them. An inspector field
/// the scene would wire is wired to its object; art and unset fields are blank placeholders.
/// </summary>
public static partial class Scenes
{
	static int placed;
	static readonly Dictionary<string, int> firstPlaced = new Dictionary<string, int>();

	public static void Register()
	{
		placed = 0;
		firstPlaced.Clear();
		Scene("Intro", Intro);
		Scene("StartScene", Prologue);
		Engine.RegisterPrefab("Prefabs/Gvr", Gvr);
		Engine.RegisterPrefab("Prefabs/GvrReticlePointer", Reticle);
		Engine.RegisterPrefab("Prefabs/SoundResources", () => Make<SoundManager>(null, "SoundResources").gameObject);
		Engine.RegisterPrefab("Prefabs/HandObject", () => Child(null, "HandObject"));
		Engine.RegisterPrefab("Prefabs/Arrow_s", () => Make<ArrowShader>(null, "Arrow_s").gameObject);
		Engine.RegisterPrefab("Prefabs/canvas_Item_s", () => Make<Canvas_Item>(null, "canvas_Item_s").gameObject);
		RegisterLobby();
		RegisterEpisodes();
	}

	/// <summary>A scene laid out the same on each load: its objects are placed from where its first load began.</summary>
	static void Scene(string name, Action build)
	{
		Engine.RegisterScene(name, () =>
		{
			if (!firstPlaced.ContainsKey(name))
				firstPlaced[name] = placed;
			placed = firstPlaced[name];
			build();
		});
	}

	/// <summary>A new object under parent, apart from every other one so the gaze tells them apart.</summary>
	public static GameObject Child(GameObject parent, string name, bool gazed = false)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent.transform;
		int k = placed++;
		go.transform.localPosition = new Vector3((k % 15 - 7) * 0.25f, (k / 15 % 15 - 7) * 0.25f, 0);
		go.transform.localRotation = Quaternion.identity;
		go.AddComponent<Animator>();
		go.AddComponent<Image>();
		go.AddComponent<Button>();
		if (gazed)
			go.AddComponent<BoxCollider>();
		return go;
	}

	/// <summary>A new object with the component T, its inspector fields wired.</summary>
	public static T Make<T>(GameObject parent, string name, bool active = true) where T : Component
	{
		GameObject go = Child(parent, name);
		go.SetActive(active);
		T c = go.GetComponent<T>() ?? go.AddComponent<T>();
		Wire(c);
		return c;
	}

	/// <summary>The named child (at any depth) of a component's object, made selectable by the gaze.</summary>
	public static GameObject Gazed(GameObject go, string name)
	{
		go.name = name;
		if (go.GetComponent<BoxCollider>() == null)
			go.AddComponent<BoxCollider>();
		return go;
	}

	/// <summary>
	/// Fills each unset inspector field of a project component: an object or an engine component
	/// gets a child object named after the field, art gets a blank placeholder. The project's own
	/// components are left to the scene.
	/// </summary>
	public static void Wire(Component c)
	{
		for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
		{
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)
					continue;
				if (f.FieldType.IsArray)
				{
					Array array = (Array)f.GetValue(c);
					Type e = f.FieldType.GetElementType();
					if (array == null || !Placeholder(e))
						continue;
					for (int i = 0; i < array.Length; i++)
					{
						if (array.GetValue(i) == null)
							array.SetValue(Blank(c, e, f.Name + i), i);
					}
				}
				else if (Placeholder(f.FieldType) && (f.GetValue(c) as UnityEngine.Object) == null)
					f.SetValue(c, Blank(c, f.FieldType, f.Name));
			}
		}
	}

	static bool Placeholder(Type type)
	{
		if (!typeof(UnityEngine.Object).IsAssignableFrom(type))
			return false;
		return type.Assembly == typeof(GameObject).Assembly && !type.IsSubclassOf(typeof(MonoBehaviour));
	}

	static object Blank(Component owner, Type type, string name)
	{
		if (type == typeof(GameObject))
			return Child(owner.gameObject, name);
		if (typeof(Component).IsAssignableFrom(type))
		{
			GameObject go = Child(owner.gameObject, name);
			if (type == typeof(Transform) || type == typeof(RectTransform))
				return go.transform;
			if (type == typeof(Collider))
				type = typeof(BoxCollider);
			if (type == typeof(Renderer))
				type = typeof(MeshRenderer);
			return go.GetComponent(type) ?? go.AddComponent(type);
		}
		UnityEngine.Object blank = (UnityEngine.Object)Activator.CreateInstance(type);
		blank.name = name;
		return blank;
	}

	/// <summary>"Canvas": the CanvasBase and every panel the scripts take from it, hidden until shown.</summary>
	public static CanvasBase Canvas(string popupName, string optionName)
	{
		CanvasBase canvas = Make<CanvasBase>(null, "Canvas");
		GameObject root = canvas.gameObject;
		canvas.canvas_Popup = Make<Canvas_Popup>(root, popupName, false);
		canvas.canvas_Popup.BGSprite.gameObject.AddComponent<BoxCollider>();
		canvas.canvas_EpisodeSelect = Make<Canvas_EpisodeSelect>(root, "canvas_EpisodeSelect_s", false);
		canvas.canvas_EpisodeInfo = Make<Canvas_EpisodeInfo>(root, "canvas_EpisodeInfo_s", false);
		canvas.canvas_InGameMenu = Make<Canvas_InGameMenu>(root, "canvas_InGameMenu", false);
		canvas.canvas_Arrest = Make<Canvas_Arrest>(root, "canvas_Arrest_s", false);
		canvas.canvas_EvidencePopup = Make<Canvas_EvidencePopup>(root, "canvas_EvidencePopup", false);
		canvas.canvas_EvidenceInfoPopup = Make<Canvas_EvidenceInfoPopup>(root, "canvas_EvidenceInfoPopup", false);
		canvas.canvas_Loading = Make<Canvas_Loading>(root, "canvas_Loading", false);
		canvas.canvas_Option = Make<Canvas_Option>(root, optionName, false);
		canvas.canvas_Logo = Make<Canvas_Logo>(root, "canvas_Logo", false);
		canvas.canvas_Login = Make<Canvas_Login>(root, "canvas_Login", false);
		canvas.canvas_Court = Make<Canvas_Court>(root, "canvas_Court", false);
		canvas.canvas_Court.gameObject.AddComponent<InAppPurchaser>();
		canvas.canvas_Court.UnityAdsObj.AddComponent<BoxCollider>();
		canvas.canvas_Item = Make<Canvas_Item>(root, "canvas_Item", false);
		canvas.canvas_Guide = Make<Canvas_Guide>(root, "canvas_Guide", false);
		canvas.canvas_UserAgreements = Make<Canvas_UserAgreements>(root, "canvas_UserAgreements", false);
		canvas.canvas_Button = Make<Canvas_Button>(root, "canvas_Button", false);
		canvas.canvas_HomeBtn = Make<Canvas_HomeBtn>(root, "canvas_HomeBtn", false);
		canvas.canvas_ArrestFail = Make<Canvas_ArrestFail>(root, "canvas_Arrest_fail", false);
		canvas.canvas_ArrestCongratulation = Make<Canvas_ArrestCongratulation>(root, "canvas_Arrest_con", false);
		canvas.canvas_ArrestSucess_EP1 = Make<Canvas_ArrestSucess_EP1>(root, "canvas_Arrest_s2_ep1", false);
		canvas.canvas_ArrestSucess_EP2 = Make<Canvas_ArrestSucess_EP2>(root, "canvas_Arrest_s2_ep2", false);
		canvas.canvas_ArrestSucess_EP3 = Make<Canvas_ArrestSucess_EP3>(root, "canvas_Arrest_s2_ep3", false);
		canvas.canvas_logostart = Make<Canvas_LogoStart>(root, "canvas_logostart", false);
		canvas.canvas_PopupCreate = Make<Canvas_PopupCreate>(root, "canvas_PopupCreate", false);
		canvas.epilogue = Make<Epilogue>(root, "epilogue", false);
		canvas.canvas_Option.CreateObj = canvas.canvas_PopupCreate.gameObject;
		return canvas;
	}

	/// <summary>The start: the loading screen, the fiction notice and the touch screens of the login.</summary>
	static void Intro()
	{
		CanvasBase canvas = Canvas("canvas_Popup_3", "canvas_Option");
		PopupRows(canvas.canvas_Popup);
		Under(canvas.canvas_Login.ChaObj, canvas.canvas_Login.ChaObjtext.gameObject);
		Make<Canvas_OutGame>(null, "OutGame");
		// The sound object is made by IntroScene itself while its field is unset.
		Make<IntroScene>(null, "IntroScene").obj = null;
	}

	/// <summary>The prologue, which the editor plays as the open scene.</summary>
	static void Prologue()
	{
		Instantiate("Prefabs/SoundResources");
		Instantiate("Prefabs/Gvr");
		// Played first, the scene holds the GameFlow that the Intro would have made.
		new GameObject("GameFlow", typeof(GameFlow), typeof(AimManager));
		StartScene start = Make<StartScene>(null, "StartSceneGameObject");
		start.SkipBtn.SetActive(false);
		Gazed(start.SkipBtn, "Skip");
		start.SkipBtnAnimator = start.SkipBtn.GetComponent<Animator>();
		start.Obj[1].SetActive(false);
		Canvas("canvas_Popup_2", "canvas_Option_2");
	}

	/// <summary>An instance of a registered prefab, named without "(Clone)" as the scripts name them.</summary>
	public static GameObject Instantiate(string path)
	{
		GameObject go = UnityEngine.Object.Instantiate(Resources.Load(path, typeof(GameObject))) as GameObject;
		go.name = go.name.Replace("(Clone)", string.Empty);
		return go;
	}

	/// <summary>The VR rig: GvrMain and ForwardDirection on "Gvr", the head that the player turns.</summary>
	static GameObject Gvr()
	{
		GvrMain main = Make<GvrMain>(null, "Gvr");
		GameObject rig = main.gameObject;
		rig.transform.localPosition = Vector3.zero;
		GvrHead head = Make<GvrHead>(rig, "Head");
		head.transform.localPosition = Vector3.zero;
		head.gameObject.AddComponent<Camera>();
		rig.AddComponent<ForwardDirection>().head = head;
		main.Viewer = rig.AddComponent<GvrViewer>();
		main.TempHead = head.gameObject;
		main.Navigation.AddComponent<Navigation>();
		Wire(main.Navigation.GetComponent<Navigation>());
		main.TempPrefabs.transform.localPosition = new Vector3(0, 0, 3);
		main.TempBagObj.transform.localPosition = new Vector3(0, -2, 1.5f);
		main.PrefabPosObj.name = "TempPrefabPos";
		main.PrefabPosObj.transform.localPosition = new Vector3(0, 0, 3);
		Child(rig, "AimPos");
		return rig;
	}

	static GameObject Reticle()
	{
		GameObject go = Child(null, "GvrReticlePointer");
		go.AddComponent<MeshRenderer>();
		go.AddComponent<AimBase>();
		return go;
	}
}
