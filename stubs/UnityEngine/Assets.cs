// Stand-in for the Unity engine (not rebuilt here): Resources, art placeholders, renderers,
// animators, the camera, sound sources and asset bundles. No art is drawn and no sound is played:
// art is a blank placeholder named after its path.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class SerializeField : Attribute
	{
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}

	public class Sprite : Object
	{
	}

	public class Mesh : Object
	{
	}

	public class Shader : Object
	{
		public static Shader Find(string name)
		{
			Shader shader = new Shader();
			shader.name = name;
			return shader;
		}
	}

	public class Material : Object
	{
		public Shader shader = Shader.Find("Standard");
		public readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

		public void SetTexture(string propertyName, Texture texture)
		{
			textures[propertyName] = texture;
		}
	}

	public class AudioClip : Object
	{
		/// <summary>Seconds; a placeholder clip lasts one second.</summary>
		public float length = 1f;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool mute;
		public bool isPlaying;

		public void Play()
		{
			isPlaying = clip != null;
		}

		public void Pause()
		{
			isPlaying = false;
		}

		public void UnPause()
		{
			isPlaying = clip != null;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material[] mats;

		public Material material
		{
			get
			{
				if (mats == null)
					mats = new Material[] { new Material() };
				return mats[0];
			}
			set { mats = new Material[] { value }; }
		}

		public Material[] materials
		{
			get
			{
				Material first = material;
				return mats;
			}
			set { mats = value; }
		}

		public Material[] sharedMaterials
		{
			get { return materials; }
			set { materials = value; }
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class ParticleSystemRenderer : Renderer
	{
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public struct AnimatorStateInfo
	{
		public float normalizedTime;
	}

	/// <summary>Records the state it is told to play; a state lasts one second.</summary>
	public class Animator : Behaviour
	{
		public float speed = 1f;
		public string state = string.Empty;
		float playedAt;

		public void Play(string stateName)
		{
			Play(stateName, -1, 0f);
		}

		public void Play(string stateName, int layer)
		{
			Play(stateName, layer, 0f);
		}

		public void Play(string stateName, int layer, float normalizedTime)
		{
			state = stateName;
			playedAt = Engine.GameTime - normalizedTime;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer)
		{
			AnimatorStateInfo info = new AnimatorStateInfo();
			info.normalizedTime = (Engine.GameTime - playedAt) * speed;
			return info;
		}
	}

	public class Camera : Behaviour
	{
		public float nearClipPlane = 0.3f;

		public static Camera main
		{
			get
			{
				foreach (Camera c in Engine.ActiveComponents<Camera>())
					return c;
				return null;
			}
		}

		/// <summary>A screen point (pixels, z in metres ahead) to the world, for a 60 degree view.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float half = p.z * 0.577f;
			Vector3 local = new Vector3((p.x / Screen.width - 0.5f) * 2f * half * Screen.width / Screen.height, (p.y / Screen.height - 0.5f) * 2f * half, p.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			if (local.z <= 0)
				return new Vector3(-1, -1, local.z);
			float half = local.z * 0.577f;
			return new Vector3((local.x / (half * Screen.width / Screen.height) / 2f + 0.5f) * Screen.width, (local.y / half / 2f + 0.5f) * Screen.height, local.z);
		}
	}

	public static class RenderSettings
	{
		public static Color ambientLight = new Color(0.2f, 0.2f, 0.2f);
	}

	public static class Resources
	{
		/// <summary>The game's Resources folder, beside the game's assembly.</summary>
		public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");

		public static Object Load(string path)
		{
			return Load(path, null);
		}

		public static T Load<T>(string path) where T : Object
		{
			return (T)Load(path, typeof(T));
		}

		/// <summary>
		/// A prefab the host registered, a text file of the game's Resources folder, or else a blank
		/// placeholder of the asked type named after the path (a texture where no type is asked).
		/// </summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			GameObject prefab = Engine.Prefab(path);
			if (prefab != null && (systemTypeInstance == null || systemTypeInstance == typeof(GameObject) || systemTypeInstance == typeof(Object)))
				return prefab;
			if (systemTypeInstance == null || systemTypeInstance == typeof(TextAsset))
			{
				foreach (string ext in new string[] { ".csv", ".txt", ".json", ".bytes" })
				{
					string file = Path.Combine(Root, path + ext);
					if (File.Exists(file))
					{
						TextAsset asset = new TextAsset();
						asset.name = Path.GetFileName(path);
						asset.text = File.ReadAllText(file);
						return asset;
					}
				}
				if (systemTypeInstance != null)
					return null;
			}
			if (systemTypeInstance == typeof(GameObject))
				return null;
			Object blank = (Object)Activator.CreateInstance(systemTypeInstance ?? typeof(Texture2D));
			blank.name = path.Substring(path.LastIndexOf('/') + 1);
			return blank;
		}

		/// <summary>Sprite sheets are art: none ships, so the sheet holds no sprite.</summary>
		public static T[] LoadAll<T>(string path) where T : Object
		{
			return new T[0];
		}
	}

	public class AssetBundleRequest : IWaitable
	{
		public Object asset;

		public bool isDone
		{
			get { return true; }
		}
	}

	/// <summary>
	/// A bundle file is a plain list of asset names, one a line. An asset is the prefab the host
	/// registered under that name (or "Prefabs/" + name), else a blank object of that name.
	/// </summary>
	public class AssetBundle : Object
	{
		readonly List<string> names = new List<string>();

		internal static AssetBundle FromText(string text)
		{
			AssetBundle bundle = new AssetBundle();
			foreach (string line in text.Split('\n'))
			{
				if (line.Trim().Length > 0)
					bundle.names.Add(line.Trim());
			}
			return bundle;
		}

		public Object mainAsset
		{
			get { return names.Count > 0 ? LoadAsset(names[0]) : null; }
		}

		public Object LoadAsset(string name)
		{
			if (!names.Contains(name))
				return null;
			GameObject prefab = Engine.Prefab(name) ?? Engine.Prefab("Prefabs/" + name);
			return prefab ?? new GameObject(name, (Func<GameObject>)(() => new GameObject(name)));
		}

		public AssetBundleRequest LoadAssetAsync(string name, Type type)
		{
			AssetBundleRequest request = new AssetBundleRequest();
			request.asset = LoadAsset(name);
			return request;
		}

		public Object[] LoadAllAssets()
		{
			return names.ConvertAll(n => LoadAsset(n)).ToArray();
		}

		public string[] GetAllAssetNames()
		{
			return names.ToArray();
		}

		public void Unload(bool unloadAllLoadedObjects)
		{
		}
	}
}
