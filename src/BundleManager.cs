/*
 * Downloads asset bundles by name from a per-platform address and keeps each loaded bundle in one
 * static dictionary shared by every instance. Callers run DownloadBundle as a coroutine, then read
 * the result through GetBundle.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BundleManager : MonoBehaviour
{
  private static string baseBundleUrl = "http://192.168.1.45:1024/AssetBundle";

  //This dictionary is used to store all assets that have been loaded
  private static Dictionary<string,AssetBundle> bundles;

  void Start()
  {
    // DownloadBundle also creates the dictionary, so it works before any Start has run.
    if (bundles == null)
      bundles = new Dictionary<string, AssetBundle>();
  }

  //Returns loaded bundle given a string identifier
  public static AssetBundle GetBundle(string name)
  {
    if (bundles != null && bundles.ContainsKey(name))
      return bundles[name];
    // Returns null while nothing is stored, or while the bundle is still downloading.
    return null;
  }

  //This is the method that should be externally called by other scripts
  public static IEnumerator DownloadBundle(string bundleName, System.Action downloadCallback = null)
  {
    Debug.Log("Attempting to load bundle " + bundleName + "...");
    // The version is always 1, so once a bundle is cached that copy keeps being used.
    WWW www = WWW.LoadFromCacheOrDownload(getFullBundleUrl(bundleName), 1);
    yield return www;
    if (!string.IsNullOrEmpty(www.error))
    {
      Debug.LogError("Error while downloading bundle " + bundleName + ": " + www.error);
    }
    else
    {
      AssetBundle newBundle = www.assetBundle;

      //Make sure the bundle isn't null
      if (newBundle == null)
      {
        Debug.LogError("Unable to save bundle " + bundleName + ": Bundle is null!");
      }
      else
      {
        //Store the bundle in our dictionary
        if (bundles == null)
          bundles = new Dictionary<string, AssetBundle>();
        // Indexer assignment lets a repeat download replace the stored entry instead of throwing.
        bundles[bundleName] = newBundle;
        Debug.Log("Successfully loaded " + bundleName + ".");
      }
    }
    // The stored AssetBundle is still usable after the request is disposed.
    www.Dispose();

    //Do whatever was passed into the method as the "callback"
    if (downloadCallback != null)
      downloadCallback();
  }

  /// <summary>
  /// Gives "Windows" only in the Windows editor; Android and every other platform get "Android".
  /// </summary>
  private static string getBundlePlatform()
  {
    if (Application.platform == RuntimePlatform.Android)
      return "Android";
    else if (Application.platform == RuntimePlatform.WindowsEditor)
      return "Windows";
    return "Android";
  }

  private static string getFullBundleUrl(string bundleName)
  {
    // For "ui" in the Windows editor this yields the base address + "/Windows/ui".
    return baseBundleUrl + "/" + getBundlePlatform() + "/" + bundleName;
  }
}
