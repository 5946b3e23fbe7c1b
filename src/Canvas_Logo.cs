/*
 * Runs a two-page splash: a logo page and a localized guide page, each kept for two seconds by a
 * coroutine that Update starts once per page. When the guide page times out, GameFlow's
 * OutGameStep becomes 2 and the canvas hides itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class Canvas_Logo : MonoBehaviour
{
    public GameObject[] LogoObj = new GameObject[2];
    bool bOnce;
    public Text GuideLabel;
    float waitSecond = 2f;

    void Start ()
    {
        LogoObj[0].SetActive(false);
        LogoObj[1].SetActive(true);
        GuideLabel.text = GameFlow.GetStringTex("msgFiction");
    }

    private void Update()
    {
        // bOnce lets Update start only one coroutine per page; each coroutine clears it so the
        // next page can start.
        if (!bOnce)
        {
            bOnce = true;

            if(LogoObj[0].activeSelf)
            {
                StartCoroutine("LogoPage");
            }
            else if (LogoObj[1].activeSelf)
            {
                StartCoroutine("GuidePage");
            }
        }
    }

    /// <summary>
    /// Set restarts the sequence from the logo page, whereas Start begins on the guide page.
    /// </summary>
    public void Set()
    {
        LogoObj[0].SetActive(true);
        LogoObj[1].SetActive(false);
        GuideLabel.text = GameFlow.GetStringTex("msgFiction");
        waitSecond = 2f;
        bOnce = false;
    }

    IEnumerator LogoPage()
    {
        yield return new WaitForSeconds(waitSecond);
        
        LogoObj[0].SetActive(false);
        LogoObj[1].SetActive(true);
        bOnce = false;
        waitSecond = 2f;
    }

    IEnumerator GuidePage()
    {
        yield return new WaitForSeconds(waitSecond);      
        bOnce = false;
        GameFlow.Flow.OutGameStep = 2;
        gameObject.SetActive(false);
    }

    #region 터치
    /// <summary>
    /// Skips the logo page by stopping the LogoPage timer and showing the guide page directly.
    /// </summary>
    void ClickLogo()
    {
        SoundManager.Audio.SoundPlay(3, "sfx_pop");

        LogoObj[0].SetActive(false);
        LogoObj[1].SetActive(true);
        waitSecond = 2f;
        StopCoroutine("LogoPage");
    }

    void ClickGuide()
    {

    }
    #endregion
}
