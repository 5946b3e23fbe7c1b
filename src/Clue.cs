/*
 * Turns the assigned effect object on or off.
 */
using UnityEngine;

public class Clue : MonoBehaviour
	{
		public GameObject effect;

		public void showEffect()
			{
				effect.SetActive(true);
			}

		public void hideEffect()
			{
				effect.SetActive(false);
			}
	}
