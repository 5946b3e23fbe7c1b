/*
 * Prepares the intro scene. It clears the stored id on the very first launch, loads the CSV data,
 * restarts GameFlow's loading if GameFlow exists, creates the sound resources once and starts the
 * lobby music. The AssetBundle region holds three ways of getting a GameObject from a bundle, and
 * each stores what it instantiates in obj. LoadAsset starts the cached download of the sound
 * bundle only while GameFlow.bStart is false.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Networking;
using UnityEngine.Purchasing;
using AssetBundles;

public class IntroScene : MonoBehaviour
{
    public int version;
    public GameObject obj;
    public string bundleURL = "http://203.0.113.45:1024/AssetBundle/Android/";

    void Start () {       		
       // The Start key is empty only before the first run, so the id is cleared once until
       // PlayerPrefs are wiped.
       if (PlayerPrefs.GetString("Start") == string.Empty)
       {
            PlayerPrefs.SetString("id", string.Empty);
       }

        // This rewrites Start with its current value, or "OK" if it is absent, so after the first
        // run the key is never empty.
        PlayerPrefs.SetString("Start", PlayerPrefs.GetString("Start", "OK"));

        CsvLoading.Csv.InitCSV();

        if(GameFlow.Flow != null)
        {
            GameFlow.Flow.AimSetting = false;
            GameFlow.Flow.Loading();
        }
     
        // Creation is skipped when an object named SoundResources already exists or obj is set, so
        // repeated visits do not create duplicates.
        if(GameObject.Find("SoundResources") == null && obj == null)
        {
            GameObject go = Instantiate(Resources.Load("Prefabs/SoundResources", typeof(GameObject))) as GameObject;
            // Stripping "(Clone)" keeps the name matching the Find check above.
            go.name = go.name.Replace("(Clone)", string.Empty);
            obj = go;
            Debug.LogError(obj);
        }

        // Music starts here only when SoundManager.Audio is set; the bundle loaders also start it
        // after loading.
        if (SoundManager.Audio != null)
            SoundManager.Audio.SoundPlay(1, "bgm_lobby", true);
    }
    #region AssetBundle
    public void LoadAsset()
    {
        if(!GameFlow.Flow.bStart)
        {
            StartCoroutine(LoadAssetBundle("sound"));
        }
    }

    protected IEnumerator Initialize()
    {
        // Initialize asset bundle module
        AssetBundleManager.SetSourceAssetBundleURL(Application.dataPath + "/");        
        
        // The manifest operation, when there is one, is waited on before the coroutine ends, so
        // callers can yield on Initialize before loading assets.
        AssetBundleLoadManifestOperation request = AssetBundleManager.Initialize();
        if (request != null)
            yield return StartCoroutine(request);
    }

    protected IEnumerator InstantiateGameObjectAsync(string assetBundleName, string assetName)
    {
        // This is simply to get the elapsed time for this phase of AssetLoading.
        float startTime = Time.realtimeSinceStartup;

        // Load asset from assetBundle.
        AssetBundleLoadAssetOperation request = AssetBundleManager.LoadAssetAsync(assetBundleName, assetName, typeof(GameObject));
        if (request == null)
            yield break;
        yield return StartCoroutine(request);

        // Only the first completed load instantiates the prefab and sets bStart. Later calls skip
        // instantiation but still restart the lobby music.
        if (!GameFlow.Flow.bStart)
        {
            GameObject prefab = request.GetAsset<GameObject>();
            if (prefab != null)
            {
                obj = Instantiate<GameObject>(prefab); 
            }

          
            float elapsedTime = Time.realtimeSinceStartup - startTime;
            Debug.Log(assetName + (prefab == null ? " was not" : " was") + " loaded successfully in " + elapsedTime + " seconds");

            GameFlow.Flow.bStart = true;
        }

        SoundManager.Audio.SoundPlay(1, "bgm_lobby", true);
    }

    IEnumerator LoadAssetBundle(string name)
    {
        // The bundle name is appended to the fixed base URL, and that same URL serves as the cache
        // key below.
        bundleURL = "http://203.0.113.45:1024/AssetBundle/Android/" + name;

		Debug.LogError(bundleURL);

        // Wait for the Caching system to be ready
        while (!Caching.ready)
            yield return null;

        // Load the AssetBundle file from Cache if it exists with the same version or download and store it in the cache
        version = Caching.GetVersionFromCache(bundleURL);

        // The version read from the cache is passed back, so a copy already cached under this URL
        // is reused instead of downloaded.
        using (WWW www = WWW.LoadFromCacheOrDownload(bundleURL, version))
        {
            yield return www;
            if (!string.IsNullOrEmpty(www.error))
            {
                // If there is an error lets notify about it.
                Debug.LogError("!string.IsNullOrEmpty(www.error) 로드실패 : " + www.assetBundle);
                yield break;
            }
            else
            // Otherwise we can go and load our asset.
            {
                if (www.error != null)
                {
                    Debug.LogError("www.error 로드실패 : " + www.assetBundle);
                    yield break;
                }              
                
                AssetBundle bundle = www.assetBundle;
                yield return bundle;

                // The asset is looked up under the bundle's own name, so the bundle must contain a
                // GameObject with that name.
                AssetBundleRequest request = bundle.LoadAssetAsync(name, typeof(GameObject));
                yield return request;
                obj = Instantiate(request.asset) as GameObject;

                // Free up memory by unloading the bundle.
                bundle.Unload(false);

                www.Dispose();

                SoundManager.Audio.SoundPlay(1, "bgm_lobby", true);
            }            
        }
    }

    IEnumerator GetAssetBundle(string uri)
    {
        using (UnityWebRequest www = UnityWebRequest.GetAssetBundle(uri))
        {
            yield return www.Send();

            if (www.isError)
            {
                Debug.Log(www.error);
            }
            else
            {
                Debug.Log("GetAssetBundle complete!");

                AssetBundle bundle = ((DownloadHandlerAssetBundle)www.downloadHandler).assetBundle;
                Debug.Log(bundle);              

                www.Dispose();

                // Asset names and loaded assets are matched by index, and obj ends up holding only
                // the last instance created.
                for (int i = 0; i < bundle.GetAllAssetNames().Length ; i++)
                {
                    Debug.Log(bundle.GetAllAssetNames()[i]);
                    obj = Instantiate(bundle.LoadAllAssets()[i]) as GameObject;
                }
                // Unload(false) frees the bundle but keeps the objects already instantiated from
                // it.
                bundle.Unload(false);

                SoundManager.Audio.SoundPlay(1, "bgm_lobby", true);
            }            
        }
    }
	#endregion
}
