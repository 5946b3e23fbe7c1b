/*
 * Passes the head component's gaze ray on to aim scripts.
 */
using UnityEngine;

public class ForwardDirection : MonoBehaviour {
    public GvrHead head;
    public Ray Gaze { get { return head.Gaze; } }
}
