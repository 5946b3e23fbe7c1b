/*
 * Unity component that shows or hides its own GameObject on request.
 */
using UnityEngine;

public class Canvas_HomeBtn : MonoBehaviour {

	public GameObject ButtonObj;
	public Animator Ani;
	public void SetActive(bool active)
	{
		 gameObject.SetActive(active);
	}
}
