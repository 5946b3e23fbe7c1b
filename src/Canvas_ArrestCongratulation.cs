/// <summary>
/// Plays a success banner, then hands off to the success view for the selected episode.
/// SetArrestCongratulation starts the sounds, shows the object with the first animator and starts
/// OpenAni. After 1 second OpenAni switches to the second animator. Four seconds later it starts
/// the result music and places the cached success canvas for selection 0, 1 or 2 at
/// GameFlow.Flow.PrefabTransform, turned to AimAngleY. Any other selection reuses Canvas_Arrest
/// with a success result, and the object deactivates itself at the end.
/// </summary>
public class Canvas_ArrestCongratulation : UnityEngine.MonoBehaviour
{
	public UnityEngine.Animator[] animator = new UnityEngine.Animator[2];

	public UnityEngine.GameObject animatorObj;

	public UnityEngine.UI.Text text;

	public UnityEngine.GameObject SoundObj;

	public void SetArrestCongratulation()
	{
		SoundManager.Audio.SoundPlay(3, "sfx_complete", false);
		SoundManager.Audio.SoundPlay(4, "voice_result_success", false);
		// The object must be active before StartCoroutine, since Unity cannot start coroutines on
		// an inactive GameObject.
		base.gameObject.SetActive(true);
		// Only one animator runs at a time: the first plays while animatorObj is hidden, and
		// OpenAni swaps them.
		this.animator[0].enabled = true;
		this.animator[1].enabled = false;
		this.animatorObj.SetActive(false);
		this.text.text = GameFlow.GetStringTex("msgSucResult");
		this.StartCoroutine("OpenAni");
	}

	private System.Collections.IEnumerator OpenAni()
	{
		yield return new UnityEngine.WaitForSeconds(1f);
		this.animatorObj.SetActive(true);
		this.animator[0].enabled = false;
		this.animator[1].enabled = true;
		yield return new UnityEngine.WaitForSeconds(4f);
		// Result music loops on channel 1.
		SoundManager.Audio.SoundAddPlay(1, "bgm_result", true);
		switch (GameFlow.Flow.nSelect)
		{
		case 0:
			// On first use the view is taken from the CanvasBase on the object named "Canvas",
			// scaled by 2.5, stripped of "(Clone)" and cached in GameFlow.Flow, so later runs skip
			// this lookup.
			if (GameFlow.Flow.canvas_ArrestSucess_EP1 == null)
			{
				UnityEngine.GameObject viewObj = UnityEngine.GameObject.Find("Canvas").GetComponent<CanvasBase>().canvas_ArrestSucess_EP1.gameObject;
				viewObj.transform.localScale = new UnityEngine.Vector3(2.5f, 2.5f, 1f);
				viewObj.name = viewObj.name.Replace("(Clone)", string.Empty);
				GameFlow.Flow.canvas_ArrestSucess_EP1 = viewObj.GetComponent<Canvas_ArrestSucess_EP1>();
			}
			GameFlow.Flow.canvas_ArrestSucess_EP1.transform.position = GameFlow.Flow.PrefabTransform.position;
			GameFlow.Flow.canvas_ArrestSucess_EP1.transform.localEulerAngles = new UnityEngine.Vector3(0f, GameFlow.Flow.AimAngleY, 0f);
			// Sibling order sets draw order in UGUI, with later siblings drawn on top.
			GameFlow.Flow.canvas_ArrestSucess_EP1.GetComponent<UnityEngine.RectTransform>().SetSiblingIndex(4);
			GameFlow.Flow.canvas_ArrestSucess_EP1.ArrestSucess();
			break;
		case 1:
			if (GameFlow.Flow.canvas_ArrestSucess_EP2 == null)
			{
				UnityEngine.GameObject viewObj = UnityEngine.GameObject.Find("Canvas").GetComponent<CanvasBase>().canvas_ArrestSucess_EP2.gameObject;
				viewObj.transform.localScale = new UnityEngine.Vector3(2.5f, 2.5f, 1f);
				viewObj.name = viewObj.name.Replace("(Clone)", string.Empty);
				GameFlow.Flow.canvas_ArrestSucess_EP2 = viewObj.GetComponent<Canvas_ArrestSucess_EP2>();
			}
			GameFlow.Flow.canvas_ArrestSucess_EP2.transform.position = GameFlow.Flow.PrefabTransform.position;
			GameFlow.Flow.canvas_ArrestSucess_EP2.transform.localEulerAngles = new UnityEngine.Vector3(0f, GameFlow.Flow.AimAngleY, 0f);
			GameFlow.Flow.canvas_ArrestSucess_EP2.GetComponent<UnityEngine.RectTransform>().SetSiblingIndex(4);
			GameFlow.Flow.canvas_ArrestSucess_EP2.ArrestSucess();
			break;
		case 2:
			if (GameFlow.Flow.canvas_ArrestSucess_EP3 == null)
			{
				UnityEngine.GameObject viewObj = UnityEngine.GameObject.Find("Canvas").GetComponent<CanvasBase>().canvas_ArrestSucess_EP3.gameObject;
				viewObj.transform.localScale = new UnityEngine.Vector3(2.5f, 2.5f, 1f);
				viewObj.name = viewObj.name.Replace("(Clone)", string.Empty);
				GameFlow.Flow.canvas_ArrestSucess_EP3 = viewObj.GetComponent<Canvas_ArrestSucess_EP3>();
			}
			GameFlow.Flow.canvas_ArrestSucess_EP3.transform.position = GameFlow.Flow.PrefabTransform.position;
			GameFlow.Flow.canvas_ArrestSucess_EP3.transform.localEulerAngles = new UnityEngine.Vector3(0f, GameFlow.Flow.AimAngleY, 0f);
			GameFlow.Flow.canvas_ArrestSucess_EP3.GetComponent<UnityEngine.RectTransform>().SetSiblingIndex(4);
			GameFlow.Flow.canvas_ArrestSucess_EP3.ArrestSucess();
			break;
		default:
			// Fallback for any other selection; if no arrest canvas is cached, nothing is shown.
			if (GameFlow.Flow.canvas_Arrest != null)
			{
				GameFlow.Flow.canvas_Arrest.gameObject.SetActive(true);
				GameFlow.Flow.canvas_Arrest.ArrestResult(true);
				GameFlow.Flow.canvas_Arrest.SetAni();
			}
			break;
		}
		// Deactivating the host object also ends this coroutine, so this must stay the last step.
		base.gameObject.SetActive(false);
		yield break;
	}
}
