/*
 * Fills the two guide labels with localized text and, once the user confirms, sends play on to
 * episode selection.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Canvas_Guide : MonoBehaviour
{
    public Text[] GuideText = new Text[2];

	void Start ()
    {
        GuideText[0].text = GameFlow.GetStringTex("msgHMD");
        GuideText[1].text = GameFlow.GetStringTex("btnOk");
    }

    public void ClickHeadPhone()
    {        
        GameFlow.Flow.SetGameState(GameFlow.GameFlowState.EpisodeSelect);
        SoundManager.Audio.SoundPlay(3, "sfx_pop");
        // The state is set before the asynchronous load starts, so the next scene already sees
        // EpisodeSelect.
        SceneManager.LoadSceneAsync("Office1");
    }
}
