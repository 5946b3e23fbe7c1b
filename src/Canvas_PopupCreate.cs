/*
 * Shows and hides a simple popup panel, plays a click sound when closed, and switches its button
 * animator between pressed and released states.
 */
using UnityEngine;

public class Canvas_PopupCreate : MonoBehaviour
{
    public Animator Ani;

    public void SetActiveCreate()
	{
		this.gameObject.SetActive(true);
	}
	
	public void ClickClose()
	{
        SoundManager.Audio.SoundPlay(3, "sfx_pop", false);
        this.gameObject.SetActive(false);
    }

    public void Press()
    {
        Ani.Play("e_btn_ani", -1);
    }
    public void Up()
    {
        Ani.Play("e_btn_ani2", -1);
    }
}
