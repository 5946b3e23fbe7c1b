// Stand-in for the Camera Path asset (not rebuilt here): a bezier path animator whose path takes no
// time; Play raises AnimationFinished on the animator's next frame, when the path has ended.
using UnityEngine;

public class CameraPathBezierAnimator : MonoBehaviour
{
	public delegate void AnimationFinishedEventHandler();

	public event AnimationFinishedEventHandler AnimationFinished;

	bool playing;

	public void Play()
	{
		playing = true;
	}

	/// <summary>Moves to a point of the path (0 start, 1 end); the path has no length here.</summary>
	public void Seek(float value)
	{
	}

	void Update()
	{
		if (!playing)
			return;
		playing = false;
		if (AnimationFinished != null)
			AnimationFinished();
	}
}
