// Stand-in for the AssetBundles sample of the Unity asset bundle manager (not rebuilt here): the
// manifest needs no loading, an asset comes from the bundle file at the source URL + bundle name
// (a placeholder bundle, see AssetBundle), and a level is built through the host's scene builder.
// The operations are IEnumerators for StartCoroutine: MoveNext answers true while not done.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace AssetBundles
{
	public abstract class AssetBundleLoadOperation : IEnumerator
	{
		public object Current
		{
			get { return null; }
		}

		public bool MoveNext()
		{
			return !IsDone();
		}

		public void Reset()
		{
		}

		public abstract bool IsDone();
	}

	public class AssetBundleLoadManifestOperation : AssetBundleLoadOperation
	{
		public override bool IsDone()
		{
			return true;
		}
	}

	public class AssetBundleLoadAssetOperation : AssetBundleLoadOperation
	{
		readonly WWW download;
		readonly string assetName;

		internal AssetBundleLoadAssetOperation(string url, string assetName)
		{
			download = new WWW(url);
			this.assetName = assetName;
		}

		public override bool IsDone()
		{
			return download.isDone;
		}

		public T GetAsset<T>() where T : UnityEngine.Object
		{
			AssetBundle bundle = download.assetBundle;
			return bundle == null ? null : bundle.LoadAsset(assetName) as T;
		}
	}

	public class AssetBundleLoadLevelOperation : AssetBundleLoadOperation
	{
		readonly string levelName;
		readonly bool isAdditive;
		bool requested;
		bool loaded;

		internal AssetBundleLoadLevelOperation(string levelName, bool isAdditive)
		{
			this.levelName = levelName;
			this.isAdditive = isAdditive;
		}

		// The level is built one frame after the request, added to the open scene where asked.
		public override bool IsDone()
		{
			if (!requested)
			{
				requested = true;
				return false;
			}
			if (!loaded)
			{
				loaded = true;
				Engine.LoadScene(levelName, isAdditive);
			}
			return true;
		}
	}

	public class AssetBundleManager
	{
		static string baseDownloadingURL = string.Empty;

		public static void SetSourceAssetBundleURL(string absolutePath)
		{
			baseDownloadingURL = Path.IsPathRooted(absolutePath) ? "file://" + absolutePath : absolutePath;
		}

		public static AssetBundleLoadManifestOperation Initialize()
		{
			return new AssetBundleLoadManifestOperation();
		}

		public static AssetBundleLoadAssetOperation LoadAssetAsync(string assetBundleName, string assetName, Type type)
		{
			return new AssetBundleLoadAssetOperation(baseDownloadingURL + assetBundleName, assetName);
		}

		public static AssetBundleLoadOperation LoadLevelAsync(string assetBundleName, string levelName, bool isAdditive)
		{
			return new AssetBundleLoadLevelOperation(levelName, isAdditive);
		}
	}
}
