/*
 * Animates a loading screen. The loading animator runs at the configured speed, and the label
 * gains one dot per elapsed wall-clock second, cycling from zero to nine dots.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class Canvas_Loading : MonoBehaviour
{
    public GameObject loadingObj;
    public GameObject loadingHmdObj;

    int Secondtime;

    public Text loadingLabel = null;
    string stLoading = "Loading";

    public Image BGSprite;

    public float Speed = 0.1f;

    void Start()
    {
        // Only the second of the minute is stored, so elapsed time is measured modulo one minute.
        Secondtime = DateTime.Now.Second;
        // Speed scales the animator's playback rate; the default 0.1 plays it at a tenth of normal
        // speed.
        loadingObj.GetComponent<Animator>().speed = Speed;
    }

    void Update()
    {
         // Adding 60 keeps the difference non-negative when the minute wraps, and because 60 is a
         // multiple of 10 the dot cycle stays continuous. Example: started at second 55 and now at
         // second 3 gives 3-55+60=8, so eight dots.
         if ((DateTime.Now.Second - Secondtime + 60) % 10 == 0)
        {
            loadingLabel.text = stLoading;
        }
        else if ((DateTime.Now.Second - Secondtime + 60) % 10 == 1)
        {
            loadingLabel.text = stLoading + ".";
        }
        else if ((DateTime.Now.Second - Secondtime + 60) % 10 == 2)
        {
            loadingLabel.text = stLoading + "..";
        }
        else if ((DateTime.Now.Second - Secondtime + 60) % 10 == 3)
        {
            loadingLabel.text = stLoading + "...";
        }
        else if ((DateTime.Now.Second - Secondtime + 60) % 10 == 4)
        {
            loadingLabel.text = stLoading + "....";
        }
        else if ((DateTime.Now.Second - Secondtime + 60) % 10 == 5)
        {
            loadingLabel.text = stLoading + ".....";
        }
        else if ((DateTime.Now.Second - Secondtime + 60) % 10 == 6)
        {
            loadingLabel.text = stLoading + "......";
        }
        else if ((DateTime.Now.Second - Secondtime + 60) % 10 == 7)
        {
            loadingLabel.text = stLoading + ".......";
        }
        else if ((DateTime.Now.Second - Secondtime + 60) % 10 == 8)
        {
            loadingLabel.text = stLoading + "........";
        }
        else if ((DateTime.Now.Second - Secondtime + 60) % 10 == 9)
        {
            loadingLabel.text = stLoading + ".........";
        }
    }
}
