// Stand-in for the Unity engine (not rebuilt here): settings, JSON, the application, input, the
// console, the web (real HTTP) and the social platform's entry.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	/// <summary>Settings kept in a file that the host names, so they outlast a run.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string file;

		public static string File
		{
			get { return file; }
			set
			{
				file = value;
				values = null;
			}
		}

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
				{
					values = file != null && System.IO.File.Exists(file)
						? JsonSerializer.Deserialize<Dictionary<string, string>>(System.IO.File.ReadAllText(file))
						: new Dictionary<string, string>();
				}
				return values;
			}
		}

		/// <summary>
		/// Each SetInt, SetString and DeleteKey writes the whole table to the file at once in this
		/// stub, while Unity keeps changes in memory until PlayerPrefs.Save or quitting.
		/// </summary>
		static void Save()
		{
			if (file != null)
				System.IO.File.WriteAllText(file, JsonSerializer.Serialize(values));
		}

		public static int GetInt(string key)
		{
			return GetInt(key, 0);
		}

		public static int GetInt(string key, int defaultValue)
		{
			string v;
			int n;
			return Values.TryGetValue(key, out v) && int.TryParse(v, out n) ? n : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Values[key] = value.ToString();
			Save();
		}

		public static string GetString(string key)
		{
			return GetString(key, string.Empty);
		}

		public static string GetString(string key, string defaultValue)
		{
			string v;
			return Values.TryGetValue(key, out v) ? v : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			Values[key] = value;
			Save();
		}

		public static bool HasKey(string key)
		{
			return Values.ContainsKey(key);
		}

		public static void DeleteKey(string key)
		{
			Values.Remove(key);
			Save();
		}
	}

	public static class JsonUtility
	{
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

		public static T FromJson<T>(string json)
		{
			return JsonSerializer.Deserialize<T>(json, options);
		}
	}

	public enum RuntimePlatform
	{
		OSXPlayer,
		WindowsEditor,
		IPhonePlayer,
		Android,
		LinuxPlayer
	}

	public static class Application
	{
		public static string bundleIdentifier = "com.example.detective";
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;

		public static string dataPath
		{
			get { return AppContext.BaseDirectory.TrimEnd('/'); }
		}

		public static bool isLoadingLevel
		{
			get { return Engine.IsLoading; }
		}

		public static void Quit()
		{
			// Only logs and raises Engine.QuitRequested, where Unity closes the running player.
			Debug.Log("Application.Quit");
			Engine.QuitRequested = true;
		}

		public static void OpenURL(string url)
		{
			// Only logs the address, while Unity opens it in the system browser.
			Debug.Log("Application.OpenURL " + url);
		}
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed sizes in this stub, where Unity reports the actual screen resolution.
		/// </summary>
		public static int width = 1920;
		public static int height = 1080;
		public static int sleepTimeout;
	}

	public static class Debug
	{
		/// <summary>Where the console lines go; the host may point it elsewhere.</summary>
		public static Action<string> Output = Console.WriteLine;

		public static void Log(object message)
		{
			Output(message == null ? "Null" : message.ToString());
		}

		public static void LogError(object message)
		{
			Output("Error: " + (message == null ? "Null" : message.ToString()));
		}
	}

	public enum KeyCode
	{
		E,
		N,
		P,
		R,
		T,
		V
	}

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key)
		{
			return Engine.KeyDown(key);
		}
	}

	public sealed class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value)
		{
			fields.Add(new KeyValuePair<string, string>(fieldName, value));
		}
	}

	/// <summary>Real HTTP (a form is posted url-encoded); file:// is read from disk.</summary>
	public class WWW : IWaitable, IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };
		readonly Task task;
		byte[] data;
		string failure;

		public WWW(string url) : this(url, null)
		{
		}

		public WWW(string url, WWWForm form)
		{
			task = Fetch(url, form);
		}

		async Task Fetch(string url, WWWForm form)
		{
			try
			{
				if (url.StartsWith("file://"))
				{
					data = await System.IO.File.ReadAllBytesAsync(new Uri(url).LocalPath);
					return;
				}
				HttpResponseMessage response = form == null
					? await client.GetAsync(url)
					: await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
				data = await response.Content.ReadAsByteArrayAsync();
				if (!response.IsSuccessStatusCode)
					failure = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e)
			{
				failure = e.Message;
			}
		}

		public static WWW LoadFromCacheOrDownload(string url, int version)
		{
			// Only records the version and always downloads anew, while Unity serves an already
			// cached copy of that version.
			Caching.versions[url] = version;
			return new WWW(url);
		}

		public bool isDone
		{
			get { return task.IsCompleted; }
		}

		public string error
		{
			get
			{
				task.Wait();
				return failure;
			}
		}

		public byte[] bytes
		{
			get
			{
				task.Wait();
				return data ?? new byte[0];
			}
		}

		public string text
		{
			get { return System.Text.Encoding.UTF8.GetString(bytes); }
		}

		public AssetBundle assetBundle
		{
			get { return failure == null ? AssetBundle.FromText(text) : null; }
		}

		/// <summary>
		/// Empty in this stub, while Unity's Dispose stops a running download.
		/// </summary>
		public void Dispose()
		{
		}
	}

	public static class Caching
	{
		internal static readonly Dictionary<string, int> versions = new Dictionary<string, int>();

		public static bool ready
		{
			get { return true; }
		}

		public static int GetVersionFromCache(string url)
		{
			int version;
			return versions.TryGetValue(url, out version) ? version : 0;
		}
	}

	public static class Social
	{
		public static ISocialPlatform Active;

		public static ILocalUser localUser
		{
			get { return Active.localUser; }
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		string id { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
	}
}

namespace UnityEngine.Networking
{
	public class DownloadHandler
	{
		internal WWW www;
	}

	public class DownloadHandlerAssetBundle : DownloadHandler
	{
		public AssetBundle assetBundle
		{
			get { return www.assetBundle; }
		}
	}

	public class UnityWebRequest : IDisposable
	{
		string address;
		public DownloadHandler downloadHandler;

		public static UnityWebRequest GetAssetBundle(string uri)
		{
			UnityWebRequest request = new UnityWebRequest();
			request.address = uri;
			request.downloadHandler = new DownloadHandlerAssetBundle();
			return request;
		}

		public WWW Send()
		{
			downloadHandler.www = new WWW(address);
			return downloadHandler.www;
		}

		public bool isError
		{
			get { return error != null; }
		}

		public string error
		{
			get { return downloadHandler.www == null ? "not sent" : downloadHandler.www.error; }
		}

		public void Dispose()
		{
		}
	}
}
