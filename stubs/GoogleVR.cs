// Stand-in for the Google VR SDK (not rebuilt here): the head whose gaze is the player's input,
// turned by the host as a player turns the phone, and the viewer's VR mode switch.
using UnityEngine;

public class GvrHead : MonoBehaviour
{
	public bool trackRotation = true;

	/// <summary>Set by the host while the player looks at nothing in particular (so before the first look): the gaze then hits nothing.</summary>
	public bool Idle = true;

	/// <summary>The ray from the head along where it looks.</summary>
	public Ray Gaze
	{
		get { return new Ray(transform.position, Idle ? Vector3.zero : transform.rotation * Vector3.forward); }
	}
}

public class GvrViewer : MonoBehaviour
{
	public bool VRModeEnabled = true;
}
