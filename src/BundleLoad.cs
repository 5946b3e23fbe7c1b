/*
 * Builds a bundle address by appending the bundle name to a base address, then waits for the cache
 * to be ready and fetches the bundle from cache or network. It instantiates one asset from the
 * bundle and unloads the bundle. After a two-second pause it clears a shared loading flag.
 */
using UnityEngine;
using System.Collections;

public class BundleLoad : MonoBehaviour
{

  public int version;
  public string stName;
  public string bundleURL = "http://192.168.1.45:1024/AssetBundle/Android/";

  private void Start()
  {
    StartCoroutine(LoadAssetBundle(stName));
  }

  IEnumerator LoadAssetBundle(string name)
  {
    // bundleURL is changed in place, so the coroutine expects to run only once per component.
    bundleURL += name;

    Debug.LogError(bundleURL);

    while (!Caching.ready)
    {
      yield return null;
    }

    version = Caching.GetVersionFromCache(bundleURL);
    using (var www = WWW.LoadFromCacheOrDownload(bundleURL, version))
    {
      yield return www;

      if (www.error != null)
      {
        Debug.LogError("Error!! : " + www.error);
      }
      else
      {
        AssetBundle bundle = www.assetBundle;

        // With an empty name the bundle's main asset is used; otherwise the asset must share the
        // bundle's name.
        if (name == string.Empty)
        {
          Instantiate(bundle.mainAsset);
        }
        else
        {
          Instantiate(bundle.LoadAsset(name));
        }

        // Passing false frees the bundle but leaves the instantiated objects alive.
        bundle.Unload(false);
      }
    }

    yield return new WaitForSeconds(2);
    // Runs on both success and error.
    GameFlow.Flow.AssetBundleLoad = false;
  }
}
