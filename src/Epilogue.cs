/// <summary>
/// Epilogue shown after EpisodeEnd for an episode after the first. It ends the episode by itself:
/// when it has played, the player goes back to the lobby as on the other exits.
/// </summary>
public class Epilogue : UnityEngine.MonoBehaviour
{
	public void SetEpilogue()
	{
		base.gameObject.SetActive(true);
		// A second call restarts the wait instead of running two of them.
		this.StopCoroutine("EndEpilogue");
		this.StartCoroutine("EndEpilogue");
	}

	private System.Collections.IEnumerator EndEpilogue()
	{
		yield return new UnityEngine.WaitForSeconds(5f);
		GameFlow.Flow.AimManager.EpisodeEndToOffice();
		yield break;
	}
}
