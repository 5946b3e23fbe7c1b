/// <summary>
/// Sits on the object named "GameObject" and holds the popup that GameFlow.SetPopup shows.
/// </summary>
public class OfficeBundleLoad : UnityEngine.MonoBehaviour
{
	// The popup object, carrying Canvas_Popup.
	public UnityEngine.GameObject obj;
}
