// Stand-in for the Unity engine (not rebuilt here): the frame loop, coroutines, scene loading and
// the one entry through which the host (the example program, the tests) plays Unity's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal string methodName;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object waitingFor;
		internal bool done;
	}

	/// <summary>The host's part of Unity: scenes, prefabs, the frame loop and the player's input.</summary>
	public static class Engine
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		static readonly List<Component> awakeLater = new List<Component>();
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static readonly List<KeyCode> keysNext = new List<KeyCode>();
		static readonly DateTime startTime = DateTime.Now;
		static int building;
		static string pendingScene;
		static AsyncOperation pendingOperation;
		static DateTime lastFrame = DateTime.Now;

		/// <summary>Seconds between frames; the loop keeps to real time.</summary>
		public static float FrameInterval = 1f / 60f;
		public static string ActiveScene = string.Empty;
		public static bool QuitRequested;
		public static float GameTime;

		/// <summary>Forgets every object, scene, prefab and setting, as a fresh start of the program.</summary>
		public static void Reset()
		{
			objects.Clear();
			coroutines.Clear();
			scenes.Clear();
			prefabs.Clear();
			awakeLater.Clear();
			keys.Clear();
			keysNext.Clear();
			pendingScene = null;
			pendingOperation = null;
			ActiveScene = string.Empty;
			QuitRequested = false;
			building = 0;
			GameTime = 0;
			Social.Active = null;
			ResetStatics();
		}

		static void ResetStatics()
		{
			// The game's singletons live in static fields of its own classes; a fresh start clears them.
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				if (assembly.GetName().Name != "Assembly-CSharp" && assembly.GetName().Name != "Stubs")
					continue;
				foreach (Type type in assembly.GetTypes())
				{
					if (type.ContainsGenericParameters)
						continue;
					foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
					{
						if (!f.IsLiteral && !f.IsInitOnly && (typeof(Object).IsAssignableFrom(f.FieldType) || f.FieldType.IsInterface))
							f.SetValue(null, null);
					}
				}
			}
		}

		public static void RegisterScene(string name, Action builder)
		{
			scenes[name] = builder;
		}

		/// <summary>What Resources.Load gives for a prefab path; Instantiate runs the builder.</summary>
		public static void RegisterPrefab(string path, Func<GameObject> builder)
		{
			string shortName = path.Substring(path.LastIndexOf('/') + 1);
			prefabs[path] = new GameObject(shortName, builder);
		}

		internal static GameObject Prefab(string path)
		{
			GameObject prefab;
			prefabs.TryGetValue(path, out prefab);
			return prefab;
		}

		/// <summary>Builds objects with Awake held back until all are built, as Unity loads a scene.</summary>
		public static T Build<T>(Func<T> builder)
		{
			building++;
			T result;
			try
			{
				result = builder();
			}
			finally
			{
				building--;
			}
			if (building == 0)
				FlushAwake();
			return result;
		}

		/// <summary>Builds the named scene; unless added to the open one, what is not kept goes first.</summary>
		public static void LoadScene(string name, bool additive = false)
		{
			if (!additive)
			{
				foreach (GameObject go in objects.ToArray())
				{
					if (!go.transform.root.gameObject.persistent)
						Destroy(go);
				}
				objects.RemoveAll(o => o.destroyed);
				coroutines.RemoveAll(c => c.owner.destroyed);
				ActiveScene = name;
			}
			Action builder;
			if (!scenes.TryGetValue(name, out builder))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded: no builder is registered");
				return;
			}
			Build(() => { builder(); return 0; });
		}

		internal static AsyncOperation LoadSceneAsync(string name)
		{
			pendingScene = name;
			pendingOperation = new AsyncOperation();
			return pendingOperation;
		}

		internal static bool IsLoading
		{
			get { return pendingScene != null; }
		}

		internal static void Register(GameObject go)
		{
			objects.Add(go);
		}

		internal static void AwakeComponent(Component c)
		{
			if (building > 0)
			{
				awakeLater.Add(c);
				return;
			}
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null || mb.awoken)
				return;
			mb.awoken = true;
			mb.gameObject.awoken = true;
			Call(mb, "Awake");
		}

		static void FlushAwake()
		{
			List<Component> list = new List<Component>(awakeLater);
			awakeLater.Clear();
			foreach (Component c in list)
			{
				if (!c.destroyed && c.gameObject.activeInHierarchy)
					AwakeComponent(c);
			}
		}

		internal static void Awaken(GameObject go)
		{
			if (!go.activeInHierarchy)
				return;
			foreach (Component c in go.components.ToArray())
				AwakeComponent(c);
			foreach (Transform child in go.transform.children.ToArray())
				Awaken(child.gameObject);
		}

		internal static void Destroy(Object obj)
		{
			// Destruction takes effect at once here, and no OnDestroy message is sent, whereas
			// Unity's Object.Destroy holds the actual destruction back until after the current
			// Update loop.
			if (ReferenceEquals(obj, null) || obj.destroyed)
				return;
			GameObject go = obj as GameObject;
			if (go == null)
			{
				obj.destroyed = true;
				Component c = obj as Component;
				if (c != null)
					c.gameObject.components.Remove(c);
				return;
			}
			foreach (Transform child in go.transform.children.ToArray())
				Destroy(child.gameObject);
			go.destroyed = true;
			go.transform.destroyed = true;
			foreach (Component c in go.components)
				c.destroyed = true;
			if (go.transform.parent != null)
				go.transform.parent.children.Remove(go.transform);
			objects.Remove(go);
			coroutines.RemoveAll(co => co.owner.gameObject == go);
		}

		internal static GameObject Find(string name)
		{
			// A name with '/' is matched here only by its last part, with its parents ignored,
			// whereas Unity's GameObject.Find follows such a name as a path through the hierarchy.
			string[] path = name.Split('/');
			foreach (GameObject go in objects)
			{
				if (!go.destroyed && go.name == path[path.Length - 1] && go.activeInHierarchy)
					return go;
			}
			return null;
		}

		/// <summary>An object by name whether it is active or not (the host's look-up, not Unity's Find).</summary>
		public static GameObject FindAny(string name)
		{
			GameObject found = null;
			foreach (GameObject go in objects)
			{
				if (!go.destroyed && go.name == name)
				{
					if (go.activeInHierarchy)
						return go;
					if (found == null)
						found = go;
				}
			}
			return found;
		}

		public static List<GameObject> Objects
		{
			get { return objects.FindAll(o => !o.destroyed); }
		}

		internal static IEnumerable<T> ActiveComponents<T>() where T : Component
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (go.destroyed || !go.activeInHierarchy)
					continue;
				foreach (Component c in go.components)
				{
					if (c is T && !c.destroyed)
						yield return (T)c;
				}
			}
		}

		internal static GameObject Clone(GameObject original)
		{
			if (original.prefabBuilder != null)
			{
				GameObject made = Build(original.prefabBuilder);
				made.name = original.name + "(Clone)";
				return made;
			}
			GameObject copy = Build(() => Copy(original, null));
			copy.transform.position = original.transform.position;
			copy.transform.rotation = original.transform.rotation;
			copy.name = original.name + "(Clone)";
			return copy;
		}

		static GameObject Copy(GameObject original, Transform parent)
		{
			GameObject go = new GameObject(original.name);
			go.active = original.active;
			go.transform.SetParentLocal(parent);
			go.transform.localPosition = original.transform.localPosition;
			go.transform.localRotation = original.transform.localRotation;
			go.transform.localScale = original.transform.localScale;
			foreach (Component c in original.components)
			{
				Component nc = go.AddComponent(c.GetType());
				for (Type t = c.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (f.Name != "awoken" && f.Name != "started")
							f.SetValue(nc, f.GetValue(c));
					}
				}
			}
			foreach (Transform child in original.transform.children)
				Copy(child.gameObject, go.transform);
			return go;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			Coroutine co = new Coroutine();
			co.owner = owner;
			co.methodName = methodName;
			co.stack.Push(routine);
			Step(co);
			if (!co.done)
				coroutines.Add(co);
			return co;
		}

		internal static void StopCoroutine(MonoBehaviour owner, string methodName)
		{
			foreach (Coroutine co in coroutines)
			{
				if (co.owner == owner && co.methodName == methodName)
					co.done = true;
			}
		}

		internal static void StopCoroutinesBelow(GameObject go)
		{
			foreach (Coroutine co in coroutines)
			{
				// The argument is not used: every coroutine whose owner is inactive in the
				// hierarchy is stopped, whatever object was deactivated, much as Unity stops the
				// coroutines of deactivated objects.
				if (!co.owner.gameObject.activeInHierarchy)
					co.done = true;
			}
		}

		static bool Waiting(object wait)
		{
			if (wait == null)
				return false;
			if (wait is WaitForSeconds)
				return GameTime < ((WaitForSeconds)wait).until;
			if (wait is Coroutine)
				return !((Coroutine)wait).done;
			if (wait is IWaitable)
				return !((IWaitable)wait).isDone;
			return false;
		}

		static void Step(Coroutine co)
		{
			while (!co.done)
			{
				if (co.stack.Count == 0)
				{
					co.done = true;
					return;
				}
				IEnumerator top = co.stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					// As in Unity, an exception ends the coroutine and is logged.
					Debug.LogError(e);
					co.done = true;
					return;
				}
				if (!more)
				{
					co.stack.Pop();
					continue;
				}
				object current = top.Current;
				if (current is IEnumerator && !(current is IWaitable))
				{
					co.stack.Push((IEnumerator)current);
					continue;
				}
				if (current is WaitForSeconds)
					((WaitForSeconds)current).until = GameTime + ((WaitForSeconds)current).seconds;
				co.waitingFor = current;
				return;
			}
		}

		static void Call(MonoBehaviour mb, string method)
		{
			MethodInfo m = mb.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (m == null)
				return;
			object result;
			try
			{
				result = m.Invoke(mb, null);
			}
			catch (TargetInvocationException e)
			{
				// As in Unity, an exception in a message is logged and the frame goes on.
				Debug.LogError(e.InnerException);
				return;
			}
			if (result is IEnumerator)
				mb.StartCoroutine((IEnumerator)result);
		}

		/// <summary>One frame: a pending scene load, Start, Update, then the coroutines.</summary>
		public static void Frame()
		{
			DateTime now = DateTime.Now;
			float wait = FrameInterval - (float)(now - lastFrame).TotalSeconds;
			if (wait > 0)
			{
				Thread.Sleep(TimeSpan.FromSeconds(wait));
				now = DateTime.Now;
			}
			// Time.deltaTime is capped here at 0.1 second, whereas Unity caps it at
			// Time.maximumDeltaTime, which is a third of a second by default.
			Time.deltaTime = Math.Min(0.1f, (float)(now - lastFrame).TotalSeconds);
			lastFrame = now;
			GameTime += Time.deltaTime;
			keys.Clear();
			keys.UnionWith(keysNext);
			keysNext.Clear();

			if (pendingScene != null)
			{
				string scene = pendingScene;
				AsyncOperation op = pendingOperation;
				pendingScene = null;
				LoadScene(scene);
				op.isDone = true;
			}

			// Only Start and Update are sent in a frame here, whereas Unity also sends
			// FixedUpdate, LateUpdate, OnEnable and its other messages.
			List<MonoBehaviour> live = new List<MonoBehaviour>(ActiveComponents<MonoBehaviour>());
			foreach (MonoBehaviour mb in live)
			{
				if (!mb.started && mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy)
				{
					mb.started = true;
					Call(mb, "Start");
				}
			}
			foreach (MonoBehaviour mb in live)
			{
				if (mb.started && mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy)
					Call(mb, "Update");
			}
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done || co.owner.destroyed)
					continue;
				if (!Waiting(co.waitingFor))
				{
					co.waitingFor = null;
					Step(co);
				}
			}
			coroutines.RemoveAll(c => c.done || c.owner.destroyed);
		}

		/// <summary>Runs frames for a number of seconds (or until the game quits).</summary>
		public static void Run(float seconds)
		{
			DateTime end = DateTime.Now.AddSeconds(seconds);
			while (DateTime.Now < end && !QuitRequested)
				Frame();
		}

		/// <summary>Runs frames until the condition holds or the seconds run out; answers the condition.</summary>
		public static bool RunUntil(Func<bool> condition, float seconds)
		{
			DateTime end = DateTime.Now.AddSeconds(seconds);
			while (!condition())
			{
				if (DateTime.Now > end || QuitRequested)
					return condition();
				Frame();
			}
			return true;
		}

		/// <summary>A key held for the next frame.</summary>
		public static void PressKey(KeyCode key)
		{
			keysNext.Add(key);
		}

		internal static bool KeyDown(KeyCode key)
		{
			return keys.Contains(key);
		}

		/// <summary>The active objects of a name, in the order they were made.</summary>
		public static List<GameObject> Named(string name)
		{
			return objects.FindAll(o => !o.destroyed && o.name == name && o.activeInHierarchy);
		}

		/// <summary>Turns the player's head (the GvrHead) to look at the named active object (the index-th of that name).</summary>
		public static bool LookAt(string name, int index = 0)
		{
			List<GameObject> named = Named(name);
			return LookAt(index < named.Count ? named[index] : null);
		}

		/// <summary>Turns the player's head to look at the object; the gaze takes it in from now on.</summary>
		public static bool LookAt(GameObject target)
		{
			GvrHead head = null;
			foreach (GvrHead h in ActiveComponents<GvrHead>())
				head = h;
			if (target == null || head == null)
				return false;
			head.Idle = false;
			head.transform.LookAt(target.transform);
			return true;
		}

		/// <summary>Looks away from everything: the head turns to the sky and the gaze takes in nothing until the next look.</summary>
		public static void LookAway()
		{
			foreach (GvrHead h in ActiveComponents<GvrHead>())
			{
				h.transform.rotation = Quaternion.Euler(-89f, 0, 0);
				h.Idle = true;
			}
		}
	}

	internal interface IWaitable
	{
		bool isDone { get; }
	}

	public class WaitForSeconds
	{
		internal float seconds;
		internal float until;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class AsyncOperation : IWaitable
	{
		/// <summary>
		/// Only isDone is kept here, whereas Unity's AsyncOperation also has progress,
		/// allowSceneActivation, priority and a completed event.
		/// </summary>
		public bool isDone { get; internal set; }
	}

	public static class Time
	{
		public static float deltaTime = 1f / 60f;
		public static float fixedDeltaTime = 0.02f;

		public static float time
		{
			get { return Engine.GameTime; }
		}

		public static float realtimeSinceStartup
		{
			get { return (float)(DateTime.Now - System.Diagnostics.Process.GetCurrentProcess().StartTime).TotalSeconds; }
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	public static class SceneManager
	{
		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			return Engine.LoadSceneAsync(sceneName);
		}

		public static Scene GetActiveScene()
		{
			Scene scene = new Scene();
			scene.name = Engine.ActiveScene;
			return scene;
		}
	}
}
