/*
 * Waits one second after the scene starts, then switches GameFlow to the base in-game state and
 * starts the in-game music. It then begins loading the scene named by the selected episode's ep_id
 * and hides the aim arrow.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using Google.ProtocolBuffers;

public class EpisodeMove : MonoBehaviour {
	// Use this for initialization
	void Start () 
	{
		StartCoroutine("Episode");
	}

	IEnumerator Episode()
	{
		yield return new WaitForSeconds(1f);
		GameFlow.Flow.SetInGameState(GameFlow.InGameState.Base);
        SoundManager.Audio.SoundPlay((int)SoundManager.AudioType.BGM, "bgm_ingame");
		SceneManager.LoadSceneAsync(CsvLoading.Csv.EpisodeData[GameFlow.Flow.nSelect]["ep_id"].ToString());
		GameFlow.Flow.AimManager.ArrowActive(false, null);
	}
}
