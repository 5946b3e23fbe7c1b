/*
 * Waits for the cache, then downloads the bundle at bundleURL into the cache under version, or
 * loads it from there. Only failures are logged, and the bundle is not kept.
 */
using UnityEngine;
using System.Collections;

public class CachingDownLoadExample : MonoBehaviour
{

  public string bundleURL;
  public int version;

  void Start()
  {
    StartCoroutine(DownloadAndCache());
  }

  IEnumerator DownloadAndCache()
  {
    while (!Caching.ready)
      yield return null;
    WWW www = WWW.LoadFromCacheOrDownload(bundleURL, version);
    yield return www;
    if (www.error != null)
    {
      Debug.Log("fail : " + www);
    }
    www.Dispose();
  }
}
