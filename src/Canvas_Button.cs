/*
 * Shows one of three menu buttons by type and resets six menu animators to their normal clip.
 * During episode selection it also hides the shared home button, caching a reference to it on
 * first use.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Canvas_Button : MonoBehaviour
{
    public GameObject[] ButtonObj = new GameObject[3];
    public Animator[] Ani = new Animator[6];

    //------------------------------------
    public void SetButtonType(int type)
    {
        for (int i = 0; i < 6; i++)
        {
            // Layer -1 plays the named state on the first layer that has it; all six entries of
            // Ani must be assigned.
            Ani[i].Play("gamemenu_nomal_ani", -1);
        }
        ButtonObj[0].SetActive(false);
        ButtonObj[1].SetActive(false);
        ButtonObj[2].SetActive(false);

        // Type 1 shows ButtonObj[0], 2 shows ButtonObj[1] and ButtonType.BACK shows ButtonObj[2];
        // any other value leaves all three hidden.
        switch (type)
        {
            case 1:
                ButtonObj[0].SetActive(true);
                break;
            case 2:
                ButtonObj[1].SetActive(true);
                break;
            case (int)ButtonType.BACK:
                ButtonObj[2].SetActive(true);
                break;
        }
        
        if (GameFlow.Flow.CurrentGameState == GameFlow.GameFlowState.EpisodeSelect)
        {
            // On first use the home button is taken from the Canvas object's CanvasBase, scaled to
            // 3, stripped of "(Clone)" in its name and moved to sibling index 1. It is then cached
            // on GameFlow for later calls.
            if (GameFlow.Flow.canvas_HomeBtn == null)
            {
                GameObject homeBtnObj = GameObject.Find("Canvas").GetComponent<CanvasBase>().canvas_HomeBtn.gameObject;
                homeBtnObj.transform.localScale = new Vector3(3f, 3f, 3f);
                homeBtnObj.name = homeBtnObj.name.Replace("(Clone)", string.Empty);
                GameFlow.Flow.canvas_HomeBtn = homeBtnObj.GetComponent<Canvas_HomeBtn>();
                GameFlow.Flow.canvas_HomeBtn.GetComponent<RectTransform>().SetSiblingIndex(1);
            }
            GameFlow.Flow.canvas_HomeBtn.SetActive(false);
        }
    }
}
