/*
 * Exposes a single GameObject field, EvidencePosObj, and adds no behavior.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;


public class Canvas_EvidencePopupPos : MonoBehaviour
{
	public GameObject EvidencePosObj;
	public Canvas_EvidencePopupPos()
	{
	}
}
