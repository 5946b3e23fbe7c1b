/*
 * Holds three animators and three colliders; EpisodeSelectScene toggles the colliders.
 */
using UnityEngine;

public class Canvas_LogoStart : MonoBehaviour {

	public Animator[] Ani = new Animator[3];
	public Collider[] ColliderObj = new Collider[3];

}
