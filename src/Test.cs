/*
 * Waits until the asset cache is ready, then loads the bundle at BundleURL from cache or download,
 * using the version already cached for that URL. It logs any error and unloads the bundle while
 * keeping objects already loaded from it. Then it waits on AssetBundleManager loading Office1 from
 * the office bundle.
 */
using UnityEngine;
using System.Collections;
using AssetBundles;

public class Test : MonoBehaviour
{
	public string BundleURL = "file:///D:/AssetBundle/office";
	public int version = 1;

	// Use this for initialization
	void Start ()
    {
		StartCoroutine(LoadAssetBundle());
	}

	IEnumerator LoadAssetBundleTest()
	{
        WWW assetBundle = new WWW(BundleURL);
		yield return assetBundle;
        Instantiate(assetBundle.assetBundle.mainAsset);
    }

	IEnumerator LoadAssetBundle()
	{
		while (!Caching.ready)
			yield return null;

        version = Caching.GetVersionFromCache(BundleURL);
        WWW www = WWW.LoadFromCacheOrDownload(BundleURL, version);
        yield return www;

        if (!string.IsNullOrEmpty(www.error))
		{
			Debug.LogError("Error!! : " + www.error);
		}

		AssetBundle assetBundle = www.assetBundle;
		if (assetBundle != null)
			assetBundle.Unload(false);
		www.Dispose();
		var request = AssetBundleManager.LoadAssetAsync("office", "Office1", typeof(GameObject));
		if (request == null)
			yield break;
		yield return StartCoroutine(request);
	}
}
