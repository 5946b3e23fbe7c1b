/*
 * Loads the selected episode's scene from an asset bundle at startup. Start reads the row at
 * Flow.nSelect from CsvLoading's episode table, sets the ambient light, takes the bundle name from
 * "ep_id" and builds the scene name from "no". It then runs Initialize and InitializeLevelAsync in
 * that order. Flow.AssetBundleLoad is set true before loading and set false only at the end of
 * InitializeLevelAsync.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using static GameFlow;
using AssetBundles;

public class EpisodeBundleLoad : MonoBehaviour {
    public string sceneAssetBundle;
    public string sceneName;

    private IEnumerator Start(){
        // Only ep_id "203" gets a grey ambient light, and every other episode gets black.
        if(CsvLoading.Csv.EpisodeData[Flow.nSelect]["ep_id"].ToString() == "203"){
            RenderSettings.ambientLight = new Color(0.588235295f, 0.588235295f, 0.588235295f);
        }else{
            RenderSettings.ambientLight = new Color(0, 0, 0);
        }
        
        string scene= string.Empty;
        // Pads "no" to three digits, so 7 gives "Episode007" and 12 gives "Episode012".
        if(int.Parse(CsvLoading.Csv.EpisodeData[Flow.nSelect]["no"].ToString()) < 10){
            scene = "Episode00" + CsvLoading.Csv.EpisodeData[Flow.nSelect]["no"].ToString();
        }else{
            scene = "Episode0" + CsvLoading.Csv.EpisodeData[Flow.nSelect]["no"].ToString();
        }
        sceneAssetBundle = CsvLoading.Csv.EpisodeData[Flow.nSelect]["ep_id"].ToString();
        sceneName = scene;
        
        //로딩 쓰레드 활성화.
        Flow.AssetBundleLoad = true;

        //초기화
        yield return StartCoroutine(Initialize());

        // Load level.
        yield return StartCoroutine(InitializeLevelAsync(sceneName, true));
    }

    // Initialize the downloading URL.
    protected IEnumerator Initialize() {

        AssetBundleManager.SetSourceAssetBundleURL(Application.dataPath + "/");
        // Initialize AssetBundleManifest which loads the AssetBundleManifest object.
        var request = AssetBundleManager.Initialize();
        if (request != null)
            yield return StartCoroutine(request);
    }

    protected IEnumerator InitializeLevelAsync (string levelName, bool isAdditive){
        float startTime = Time.realtimeSinceStartup;
        AssetBundleLoadOperation request = AssetBundleManager.LoadLevelAsync(sceneAssetBundle, levelName, isAdditive);
        // On null it returns at once, skipping the log, the wait and the flag reset below.
        if (request == null){
            yield break;
        }
        yield return StartCoroutine(request);
        float elapsedTime = Time.realtimeSinceStartup - startTime;
        Debug.Log("Finished loading scene " + levelName + " in " + elapsedTime + " seconds");
        // Keeps Flow.AssetBundleLoad true for two more seconds after the scene has loaded.
        yield return new WaitForSeconds(2);

        Flow.AssetBundleLoad = false;
    }
}
