/*
 * Runs an evidence detail popup. SetEvidenceDetail fills the name and info labels and starts a
 * two-stage reveal that Update drives: first the line image fills, then the labels fade in. After
 * the reveal, a static popup is checked each frame and hidden once it leaves the screen
 * horizontally, which also clears the selected names in GameFlow. SetRotatePopup turns the popup
 * toward the main camera and sets its size.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Canvas_EvidencePopup : MonoBehaviour
{
	public Image line;
	public Text[] EvidenceDetailLabel = new Text[2];
	public RectTransform TextRect;

	float time ;
	bool bDrawLine ;
	bool bDrawText ;
	bool bCheck ;
	bool bStatic;

	private Dictionary<string, object> EvidenceData = new Dictionary<string, object>();
	public Canvas_EvidencePopup()
	{
	}

	void Update()
	{
		if (this.bDrawLine) {
			// Lerp toward 1 closes a fixed share of the remaining gap each frame. At 60 fps that
			// share is about 4 percent, so the 0.01 threshold is reached after about 108 frames,
			// close to 1.8 seconds.
			this.time = Mathf.Lerp (this.time, 1f, Time.deltaTime * 2.5f);
			this.DrawLine (this.time);
			// The Lerp never reaches 1 exactly, so the stage ends once it is close and snaps the
			// value to full.
			if (1f - this.time < 0.01f) {
				this.bDrawLine = false;
				this.bDrawText = true;
				this.DrawLine (1f);
				this.time = 0f;
			}
		}

		if (this.bDrawText) {
			this.time = Mathf.Lerp (this.time, 1f, Time.deltaTime * 2.5f);
			this.DrawText (this.time);
			if (1f - this.time < 0.01f) {
				this.bDrawText = false;
				this.bCheck = true;
				this.DrawText (1f);
				this.time = 0f;
			}
		}

		if (this.bCheck && this.bStatic) {
			this.CheckingCamera ();
		}
	}

	public void SetEvidenceDetail(Dictionary<string, object> evidenceData, bool bstatic)
	{
		this.EvidenceData = evidenceData;
		// Underscores in the fields become commas, and literal backslash-n pairs become line
		// breaks.
		string name = this.EvidenceData ["ev_name"].ToString().Replace("_", ",").Replace("\\n", "\n");
		string info = this.EvidenceData ["ev_info"].ToString().Replace("_", ",").Replace("\\n", "\n");
		this.EvidenceDetailLabel [0].text = name;
		this.EvidenceDetailLabel [1].text = info;

		// Resets the line and labels to hidden so a reused popup starts its reveal from nothing.
		this.DrawLine (0f);
		this.DrawText (0f);

		this.time = 0.0f;
		this.bDrawLine = true;
		this.bDrawText = false;
		this.bStatic = bstatic;
	}

	private void DrawLine(float time)
	{
		this.line.fillAmount = time;
	}

	private void DrawText(float time)
	{
		// The labels fade in through their alpha.
		for (int i = 0; i < this.EvidenceDetailLabel.Length; i++)
		{
			Color color = this.EvidenceDetailLabel[i].color;
			color.a = time;
			this.EvidenceDetailLabel[i].color = color;
		}
	}

	private void CalcObjectRotationX(Transform objTransform)
	{
		float distance_z = Camera.main.transform.localPosition.z - objTransform.localPosition.z;
		float distance_y = Camera.main.transform.localPosition.y - objTransform.localPosition.y;
		float angle_X = Mathf.Atan2 (distance_z, distance_y) * Mathf.Rad2Deg + 180f; 

		Vector3 vecRotation = objTransform.localEulerAngles;
		objTransform.localRotation = Quaternion.Euler(angle_X, vecRotation.y, vecRotation.z);
	}
		
	private void CalcObjectRotationY(Transform objTransform, bool bFront = true)
	{
		float distance_x = Camera.main.transform.localPosition.x - this.transform.localPosition.x;
		float distance_z = Camera.main.transform.localPosition.z - this.transform.localPosition.z;
			
		// Yaw toward the camera, measured from this popup's position. For a camera straight along
		// +z, atan2(0, d) = 0, so the angle becomes 180.
		float angle_Y = Mathf.Atan2 (distance_x, distance_z) * Mathf.Rad2Deg;
		angle_Y += 180f;

		Vector3 vecRotation = objTransform.localEulerAngles;
		objTransform.localRotation = Quaternion.Euler(vecRotation.x, angle_Y, vecRotation.z);
	}

	public void SetRotatePopup(bool bFront)
	{
		this.transform.LookAt (Camera.main.transform);
		// Keeps only the yaw from LookAt, turned by 180 degrees, so the popup stays upright while
		// its front faces the camera.
		this.transform.eulerAngles = new Vector3 (0f, this.transform.eulerAngles.y + 180f, 0f);

		this.TextRect.localEulerAngles = Vector3.zero;
		// In both branches the popup turns 45 degrees one way and the text rect turns back the
		// same amount, so the text still faces the camera.
		Vector3 vecMove = new Vector3 (0f, 45f, 0f);
		if (bFront) {
			this.line.gameObject.SetActive (true);

			this.transform.localScale = new Vector3 (1.5f, 1.5f, 1.5f);
			this.transform.localEulerAngles -= vecMove;

			this.TextRect.localEulerAngles += vecMove;
		} else {
			this.line.gameObject.SetActive (false);

			this.transform.localScale = new Vector3 (0.75f, 0.75f, 0.75f);
			this.transform.localEulerAngles -= vecMove;
			this.TextRect.localEulerAngles += vecMove;
		}
	}

	public void CheckingCamera()
	{
		if (this.bStatic) {
			Vector3 pos = Camera.main.WorldToScreenPoint (this.transform.position);

			// Only the horizontal screen position is tested, so a popup that is above or below the
			// screen stays open.
			if (pos.x > Screen.width || pos.x < 0) {
				GameFlow.Flow.stName = string.Empty;
				GameFlow.Flow.stEvidencePressName = string.Empty;
				this.gameObject.SetActive (false);
				bCheck = false;
				bStatic = false;
			}
		} else {
			GameFlow.Flow.stName = string.Empty;
			GameFlow.Flow.stEvidencePressName = string.Empty;
			this.gameObject.SetActive (false);
			bCheck = false;
			bStatic = false;
		}
	}

	public void Close()
	{
		this.gameObject.SetActive (false);
		bCheck = false;
		bStatic = false;
	}
}
