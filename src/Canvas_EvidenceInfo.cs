/*
 * Holds the row index that SetEvidence assigned to an evidence image.
 */
using UnityEngine;
using UnityEngine.UI;

public class Canvas_EvidenceInfo : MonoBehaviour
{
	public int SelectNum;

	public Canvas_EvidenceInfo()
	{
	}

	public void SetInfo(int num)
	{
		this.SelectNum = num;
	}
}
