/*
 * Displays a given string in the Guide text element.
 */
using UnityEngine;
using UnityEngine.UI;

public class Canvas_Tutorial : MonoBehaviour {
    public Text Guide;

    public void SetInfo(string info)
    {
        this.Guide.text = info;
    }
}
