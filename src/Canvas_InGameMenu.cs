/*
 * Runs an in-game menu panel that opens in front of the camera and closes itself when the player
 * looks away. OpenMenu turns off camera navigation and the camera-manager's colliders, chooses the
 * info and evidence icons from evidence progress, and plays the opening animation on Ani[1]. After
 * 0.333 s, SetAni hands the animation over to Ani[2]–Ani[5]. While bCheckOpen is set, Update calls
 * CheckingCamera every frame. CheckingCamera calls CloseMenu once the camera turns past an angle
 * threshold, and CloseMenuAni then puts back the colliders and a tinted closed-state button. The
 * evidence and point-out handlers swap MenuObj for other canvases held on GameFlow.Flow, and
 * restart the same animation handoff when they return.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Canvas_InGameMenu : MonoBehaviour
	{
		/// <summary>
		/// Closed-state button that CloseMenuAni shows when the evidence counts match and no red
		/// highlight applies.
		/// </summary>
		public GameObject	BaseMenuObj;
		/// <summary>
		/// Alternate closed-state button, tinted red or cyan together with BaseMenuObj2Img and
		/// played with "gamemenu_touch" when CloseMenuAni selects it.
		/// </summary>
		public GameObject	BaseMenuObj2;
		public GameObject	BaseMenuObj2Img;
		/// <summary>
		/// The open menu panel, hidden while the evidence panel or the point-out canvases are
		/// shown.
		/// </summary>
		public GameObject	MenuObj;
		/// <summary>
		/// Evidence panel carrying a Canvas_Evidence component; while it is active, CheckingCamera
		/// uses a threshold that grows with the evidence count.
		/// </summary>
		public GameObject	EvidenceObj;
		
		/// <summary>
		/// Info_EvidenceObj and Info_EvidenceObj2 are shown one at a time: the second when
		/// EvidenceGetBase differs from EvidenceGetCount, the first otherwise.
		/// </summary>
		public Image		Info_EvidenceObj;
		public Image		Info_EvidenceObj2;
		/// <summary>
		/// Info_PointOutObj and Info_PointOutObj2 get the "btn_pointout" sprite when all evidence
		/// is collected and "btn_info" otherwise.
		/// </summary>
		public Image		Info_PointOutObj;
		public Image		Info_PointOutObj2;
		/// <summary>
		/// Shown in place of Info_PointOutObj in episode 201 when all evidence is collected and
		/// ArrowGuide.EpisodePointOut is false.
		/// </summary>
		public Image		Info_PointOutObj_Episode;

		/// <summary>
		/// Turns the per-frame angle check on or off; OpenMenu sets it at its end and CloseMenu
		/// clears it before the close animation starts.
		/// </summary>
		public bool bCheckOpen = false;

		/// <summary>
		/// Closing threshold in degrees, recomputed on every CheckingCamera call.
		/// </summary>
		public float Angle = 90;

		public float VectorAngle = 0;

		/// <summary>
		/// Slot 1 plays the open, close and return transitions, and slots 2–5 loop
		/// "menu_xnomal_ani"; the code enables one group and disables the other so they don't play
		/// at once.
		/// </summary>
		public Animator[] Ani = new Animator[6];
		
		public GameObject EpisodeObj;
				
		private void Update()	// 카메라가 돌아가면 메뉴 닫히는 로직
			{
				if	(bCheckOpen == true)
					CheckingCamera();
			}
		
		/// <summary>
		/// Each loop iteration looks up "CameraManager" again. The loops need WayPointObj and
		/// TempBoxCollidetObj to hold at least 10 entries and ColliderObj at least 16, and they
		/// skip null entries. CloseMenuAni turns back on the same ranges.
		/// </summary>
		public void OpenMenu()
			{
				if	(GameFlow.Flow.gvrMain != null)	// 카메라 시점 변경 제한
					GameFlow.Flow.gvrMain.Navigation.SetActive(false);
				
				for(int i=0; i<10;i++)
					{
						if(GameObject.Find("CameraManager").GetComponent<ColliderActive>().WayPointObj[i] != null)
							GameObject.Find("CameraManager").GetComponent<ColliderActive>().WayPointObj[i].GetComponent<BoxCollider>().enabled = false;

						if(GameObject.Find("CameraManager").GetComponent<ColliderActive>().TempBoxCollidetObj[i] != null)
							GameObject.Find("CameraManager").GetComponent<ColliderActive>().TempBoxCollidetObj[i].enabled = false;
					}

				for(int i = 0; i<16; i++)
					{
						if(GameObject.Find("CameraManager").GetComponent<ColliderActive>().ColliderObj[i] != null)
						GameObject.Find("CameraManager").GetComponent<ColliderActive>().ColliderObj[i].GetComponent<BoxCollider>().enabled = false;
					}

				// 화살표 가이드 제거
				if(CsvLoading.Csv.EpisodeData[GameFlow.Flow.nSelect]["ep_id"].ToString() == "201")
					GameObject.Find("CameraManager").GetComponent<ArrowGuide>().SetArrowGuide(0);

				// Only slot 1 is left enabled so the open transition plays without the item
				// animations competing with it.
				Ani[1].enabled = true;

				Ani[2].enabled = false;
				Ani[3].enabled = false;
				Ani[4].enabled = false;
				Ani[5].enabled = false;

				Ani[1].Play("menu_openani", -1);
				
				// Hides the evidence popup if it is open, so it does not stay on screen behind the
				// menu.
				if(GameFlow.Flow.canvas_EvidencePopup != null && GameFlow.Flow.canvas_EvidencePopup.gameObject.activeSelf == true)
					GameFlow.Flow.canvas_EvidencePopup.gameObject.SetActive(false);
				
				BaseMenuObj.SetActive(false);
				BaseMenuObj2.SetActive(false);
				MenuObj.SetActive(true);

				// Both evidence icons are cleared here and then one is chosen in each branch
				// below.
				Info_EvidenceObj.gameObject.SetActive(false);
				Info_EvidenceObj2.gameObject.SetActive(false);
				if(GameFlow.Flow.AllEvidenceGet == true)	// 다 모았을경우
					{
						if(CsvLoading.Csv.EpisodeData[GameFlow.Flow.nSelect]["ep_id"].ToString() == "201")
							{
								// Once EpisodePointOut is false, the episode-specific point-out
								// icon takes the place of the normal one.
								if(GameObject.Find("CameraManager").GetComponent<ArrowGuide>().EpisodePointOut == false)	// 결말화살표 점멸을 확인한뒤 볼경우에만
									{
										Info_PointOutObj.gameObject.SetActive(false);
										Info_PointOutObj_Episode.gameObject.SetActive(true);
									}
								else
									{
										Info_PointOutObj.gameObject.SetActive(true);
										Info_PointOutObj_Episode.gameObject.SetActive(false);
									}
							}

						// Loads the whole GameBtn sprite sheet on each open and takes the first
						// sprite with a matching name; if none matches, the current sprites stay
						// as they are.
						Sprite[] spr = Resources.LoadAll<Sprite>("Canvas/GameBtn/GameBtn");

						for(int i=0; i< spr.Length; i++)
							{
								if(spr[i].name == "btn_pointout")
									{
										Info_PointOutObj.sprite = spr[i];
										Info_PointOutObj2.sprite = spr[i];
										break;
									}
							}

						if(GameFlow.Flow.EvidenceGetBase != GameFlow.Flow.EvidenceGetCount)	// 증거 다 모았을경우 다 모으기전 증거 보기 열었을때
							{
								Info_EvidenceObj.gameObject.SetActive(false);
								Info_EvidenceObj2.gameObject.SetActive(true);
							}
						else	// 증거 다 모았을경우 (정상)
							{
								Info_EvidenceObj.gameObject.SetActive(true);
								Info_EvidenceObj2.gameObject.SetActive(false);
							}
					}
				else
					{
						Sprite[] spr = Resources.LoadAll<Sprite>("Canvas/GameBtn/GameBtn");

						for(int i=0; i< spr.Length; i++)
							{
								if(spr[i].name == "btn_info")
									{
										Info_PointOutObj.sprite = spr[i];
										Info_PointOutObj2.sprite = spr[i];
										break;
									}
							}
							
						if(GameFlow.Flow.EvidenceGetBase != GameFlow.Flow.EvidenceGetCount)	// 증거 안모았을경우 다 모으기전 증거 보기 열었을때
							{
								Info_EvidenceObj.gameObject.SetActive(false);
								Info_EvidenceObj2.gameObject.SetActive(true);
							}
						else	// 증거 다 모았을경우 (정상)
							{
								Info_EvidenceObj.gameObject.SetActive(true);
								Info_EvidenceObj2.gameObject.SetActive(false);
							}
					}
				
				// From the next Update on, CheckingCamera runs every frame.
				bCheckOpen = true;
				
				GameFlow.Flow.stEvidencePressName = string.Empty;

				// 화살표 가이드 제거
				if(CsvLoading.Csv.EpisodeData[GameFlow.Flow.nSelect]["ep_id"].ToString() == "201")
					GameObject.Find("CameraManager").GetComponent<ArrowGuide>().SetMenu(false);

				// Started by name, so StopCoroutine("SetAni") could cancel it; the handoff to
				// slots 2–5 happens 0.333 s later.
				StartCoroutine("SetAni");
			}
			
		/// <summary>
		/// Waits out the 0.333 s transition, then disables slot 1 and starts the looping idle
		/// animation on slots 2–5, reached through GameFlow.Flow.canvas_InGameMenu rather than this
		/// instance.
		/// </summary>
		IEnumerator SetAni()
			{
				yield return new WaitForSeconds(0.333f);
				Ani[1].enabled = false;

				Ani[2].enabled = true;
				Ani[3].enabled = true;
				Ani[4].enabled = true;
				Ani[5].enabled = true;

				GameFlow.Flow.canvas_InGameMenu.Ani[2].Play("menu_xnomal_ani", -1);
				GameFlow.Flow.canvas_InGameMenu.Ani[3].Play("menu_xnomal_ani", -1);
				GameFlow.Flow.canvas_InGameMenu.Ani[4].Play("menu_xnomal_ani", -1);
				GameFlow.Flow.canvas_InGameMenu.Ani[5].Play("menu_xnomal_ani", -1);
			}
		
		/// <summary>
		/// Clears bCheckOpen at once so CheckingCamera cannot call CloseMenu again while
		/// "menu_offani" plays; CloseMenuAni finishes the close 0.333 s later.
		/// </summary>
		public void CloseMenu()
			{
				if(GameFlow.Flow.gvrMain != null)	// 카메라 시점 변경 가능 해제
					GameFlow.Flow.gvrMain.Navigation.SetActive(true);

				// 화살표 가이드 제거
				if(CsvLoading.Csv.EpisodeData[GameFlow.Flow.nSelect]["ep_id"].ToString() == "201")
					GameObject.Find("CameraManager").GetComponent<ArrowGuide>().SetArrowGuide(1);

				EvidenceObj.SetActive(false);
				bCheckOpen = false;
				
				Ani[1].enabled = true;
				
				Ani[1].Play("menu_offani");
				StartCoroutine("CloseMenuAni");
			}
			
		/// <summary>
		/// Picks the closed-state button after the close animation. If EvidenceGetBase differs from
		/// EvidenceGetCount, BaseMenuObj2 is always shown, red in episode 201 when EpisodePointOut
		/// is false and all evidence is collected, cyan otherwise. If the counts match, that same
		/// episode-201 case shows red BaseMenuObj2, and every other case shows plain BaseMenuObj.
		/// </summary>
		IEnumerator CloseMenuAni()	// 닫힘 강제 
			{
				GameFlow.Flow.canvas_InGameMenu.Ani[2].Play("menu_xnomal_ani", -1);

				yield return new WaitForSeconds(0.333f);

				if(GameFlow.Flow.EvidenceGetBase != GameFlow.Flow.EvidenceGetCount)	// 증거 다 모았을경우
					{
						if(CsvLoading.Csv.EpisodeData[GameFlow.Flow.nSelect]["ep_id"].ToString() == "201")
							{
								if(GameObject.Find("CameraManager").GetComponent<ArrowGuide>().EpisodePointOut == false && GameFlow.Flow.AllEvidenceGet == true)	// 결말화살표 점멸을 확인한뒤 볼경우에만
									{
										BaseMenuObj2.SetActive(true);
										BaseMenuObj2.GetComponent<Image>().color = new Color32(255, 0, 0, 255);
										BaseMenuObj2Img.GetComponent<Image>().color = new Color32(255, 0, 0, 255);
										GameFlow.Flow.canvas_InGameMenu.GetComponent<Canvas_InGameMenu>().BaseMenuObj2.GetComponent<Animator>().Play("gamemenu_touch", -1);
									}
								else
									{
										BaseMenuObj2.SetActive(true);
										BaseMenuObj2.GetComponent<Image>().color = new Color32(0, 255, 251, 255);
										BaseMenuObj2Img.GetComponent<Image>().color = new Color32(0, 255, 251, 255);
										GameFlow.Flow.canvas_InGameMenu.GetComponent<Canvas_InGameMenu>().BaseMenuObj2.GetComponent<Animator>().Play("gamemenu_touch", -1);
									}
							}
						else
							{
								BaseMenuObj2.SetActive(true);
								BaseMenuObj2.GetComponent<Image>().color = new Color32(0, 255, 251, 255);
								BaseMenuObj2Img.GetComponent<Image>().color = new Color32(0, 255, 251, 255);
								GameFlow.Flow.canvas_InGameMenu.GetComponent<Canvas_InGameMenu>().BaseMenuObj2.GetComponent<Animator>().Play("gamemenu_touch", -1);
							}
					}
				else	// 결말을 증거를 다 갖고 있지 않습나다.
					{
						if(CsvLoading.Csv.EpisodeData[GameFlow.Flow.nSelect]["ep_id"].ToString() == "201")
							{
								if(GameObject.Find("CameraManager").GetComponent<ArrowGuide>().EpisodePointOut == false && GameFlow.Flow.AllEvidenceGet == true)	// 결말화살표 점멸을 확인한뒤 볼경우에만
									{
										BaseMenuObj2.SetActive(true);
										BaseMenuObj2.GetComponent<Image>().color = new Color32(255, 0, 0, 255);
										BaseMenuObj2Img.GetComponent<Image>().color = new Color32(255, 0, 0, 255);
										GameFlow.Flow.canvas_InGameMenu.GetComponent<Canvas_InGameMenu>().BaseMenuObj2.GetComponent<Animator>().Play("gamemenu_touch", -1);
									}
								else
									BaseMenuObj.SetActive(true);
							}
						else
							BaseMenuObj.SetActive(true);
					}

				// All animators are left disabled, so nothing in the menu animates until the next
				// OpenMenu.
				Ani[1].enabled = false;
				Ani[2].enabled = false;
				Ani[3].enabled = false;
				Ani[4].enabled = false;
				Ani[5].enabled = false;

				MenuObj.SetActive(false);

				// Turns back on the waypoint, temporary and collider boxes that OpenMenu turned
				// off, over the same 10 and 16 index ranges.
				for(int i=0; i<10;i++)
					{
						if(GameObject.Find("CameraManager").GetComponent<ColliderActive>().WayPointObj[i] != null)
							GameObject.Find("CameraManager").GetComponent<ColliderActive>().WayPointObj[i].GetComponent<BoxCollider>().enabled = true;
						
						if(GameObject.Find("CameraManager").GetComponent<ColliderActive>().TempBoxCollidetObj[i] != null)
							GameObject.Find("CameraManager").GetComponent<ColliderActive>().TempBoxCollidetObj[i].enabled = true;
					}

				for(int i = 0; i<16; i++)
					{
						if(GameObject.Find("CameraManager").GetComponent<ColliderActive>().ColliderObj[i] != null)
						GameObject.Find("CameraManager").GetComponent<ColliderActive>().ColliderObj[i].GetComponent<BoxCollider>().enabled = true;
					}
			}
			
		public void EvidenceOpen()
			{
				StartCoroutine("EvidenceOpenAni");
			}
		
		/// <summary>
		/// Resets slot 3 to idle and waits 0.01 s. It then swaps the menu for the evidence panel
		/// and activates the panel before SetEvidence fills it.
		/// </summary>
		IEnumerator EvidenceOpenAni()
			{
				GameFlow.Flow.canvas_InGameMenu.Ani[3].Play("menu_xnomal_ani", -1); // nomal

				yield return new WaitForSeconds(0.01f);

				MenuObj.SetActive(false);
				EvidenceObj.SetActive(true);
				EvidenceObj.GetComponent<Canvas_Evidence>().SetEvidence();
			}
			
		/// <summary>
		/// Returns from the evidence panel to the menu: plays "menu_namalani" on slot 1, refreshes
		/// the evidence icon pair, and hands off to slots 2–5 through SetAni after 0.333 s.
		/// </summary>
		public void EvidenceClose()	// x 버튼
			{
				EvidenceObj.SetActive(false);
				MenuObj.SetActive(true);
				
				Ani[1].enabled = true;

				Ani[2].enabled = false;
				Ani[3].enabled = false;
				Ani[4].enabled = false;
				Ani[5].enabled = false;

				Ani[1].Play("menu_namalani", -1);

				if(GameFlow.Flow.EvidenceGetBase != GameFlow.Flow.EvidenceGetCount) // 증거 확인버튼, 증거 확인버튼 확인
					{
						Info_EvidenceObj.gameObject.SetActive(false);
						Info_EvidenceObj2.gameObject.SetActive(true);
					}
				else	// 정상 버튼
					{
						Info_EvidenceObj.gameObject.SetActive(true);
						Info_EvidenceObj2.gameObject.SetActive(false);
					}

				StartCoroutine("SetAni");
			}
			
		public void PointOutOpen() 	// 범인 지목 버튼 (pento 등장)
			{
				StartCoroutine("PointOutOpenAni");
			}
		
		/// <summary>
		/// On first use, caches the shared button canvas from the "Canvas" object's CanvasBase: it
		/// scales it to 3, strips "(Clone)" from its name and puts it at sibling index 1. It then
		/// places the canvas at this panel's position and rotation.
		/// </summary>
		IEnumerator PointOutOpenAni()
			{
				GameFlow.Flow.canvas_InGameMenu.Ani[4].Play("menu_xnomal_ani", -1);

				yield return new WaitForSeconds(0.01f);

				if(GameFlow.Flow.canvas_Button == null)
					{
						GameObject ButtonObj = GameObject.Find("Canvas").GetComponent<CanvasBase>().canvas_Button.gameObject;

						ButtonObj.transform.localScale = new Vector3(3.0f, 3.0f, 3.0f);
						ButtonObj.name = ButtonObj.name.Replace("(Clone)", string.Empty);
						GameFlow.Flow.canvas_Button = ButtonObj.GetComponent<Canvas_Button>();
						GameFlow.Flow.canvas_Button.GetComponent<RectTransform>().SetSiblingIndex(1);
					}

				GameFlow.Flow.canvas_Button.transform.position = transform.position;
				GameFlow.Flow.canvas_Button.transform.localEulerAngles = transform.localEulerAngles;
				GameFlow.Flow.canvas_Button.gameObject.SetActive(true);

				GameFlow.Flow.canvas_Button.SetButtonType(1);

				// The voice line plays only when all evidence is collected and the "VoiceSound"
				// preference is 0, which is also what PlayerPrefs.GetInt returns for a missing
				// key.
				if(GameFlow.Flow.AllEvidenceGet == true)
					{
						if(PlayerPrefs.GetInt("VoiceSound") == 0)
							{
								SoundManager.Audio.SoundOn(4);		// 음성 플레이
								SoundManager.Audio.SoundPlay(4, "voice_result_select", false);
							}
					}

				MenuObj.SetActive(false);

				// Both branches activate the episode info and fill it from the current episode
				// row; only the first-time branch also sets its scale and name.
				if(GameFlow.Flow.canvas_EpisodeInfo == null)
					{
						GameObject EpisodeInfoObj = GameObject.Find("Canvas").GetComponent<CanvasBase>().canvas_EpisodeInfo.gameObject;

						EpisodeInfoObj.transform.localScale = new Vector3(2.5f, 2.5f, 1.0f);
						EpisodeInfoObj.name = EpisodeInfoObj.name.Replace("(Clone)", string.Empty);
						GameFlow.Flow.canvas_EpisodeInfo = EpisodeInfoObj.GetComponent<Canvas_EpisodeInfo>();
						GameFlow.Flow.canvas_EpisodeInfo.gameObject.SetActive(true);
						GameFlow.Flow.canvas_EpisodeInfo.SetEpisodeInfo(CsvLoading.Csv.EpisodeData[GameFlow.Flow.nSelect]);
					}
				else
					{
						GameFlow.Flow.canvas_EpisodeInfo.gameObject.SetActive(true);
						GameFlow.Flow.canvas_EpisodeInfo.SetEpisodeInfo(CsvLoading.Csv.EpisodeData[GameFlow.Flow.nSelect]);
					}
				
				// The episode info is placed at PrefabTransform and turned to AimAngleY around the
				// vertical axis, at sibling index 3.
				GameFlow.Flow.canvas_EpisodeInfo.transform.position = GameFlow.Flow.PrefabTransform.position;
				GameFlow.Flow.canvas_EpisodeInfo.transform.localEulerAngles = new Vector3(0, GameFlow.Flow.AimAngleY, 0);
				GameFlow.Flow.canvas_EpisodeInfo.GetComponent<RectTransform>().SetSiblingIndex(3);
			}

		/// <summary>
		/// Needs canvas_Button and PressObject to be set, so PointOutOpen must have run first. In
		/// episode 201 it restores the normal point-out icon, and when all evidence is collected it
		/// also calls SetMenuPointOut(true).
		/// </summary>
		public void PointOutClose()	// 닫기
			{
				MenuObj.SetActive(true);
				GameFlow.Flow.PressObject.GetComponent<Animator>().Play("gamemenu_nomal_ani", -1);
				GameFlow.Flow.canvas_Button.gameObject.SetActive(false);

				if(CsvLoading.Csv.EpisodeData[GameFlow.Flow.nSelect]["ep_id"].ToString() == "201")
					{
						if(GameFlow.Flow.AllEvidenceGet == true)	// 결말화살표 제거
							GameObject.Find("CameraManager").GetComponent<ArrowGuide>().SetMenuPointOut(true);

						Info_PointOutObj_Episode.gameObject.SetActive(false);
						Info_PointOutObj.gameObject.SetActive(true);
					}

				Ani[1].enabled = true;

				Ani[2].enabled = false;
				Ani[3].enabled = false;
				Ani[4].enabled = false;
				Ani[5].enabled = false;

				Ani[1].Play("menu_namalani", -1);

				StartCoroutine("PointOutCloseSetAni");
			}
			
		/// <summary>
		/// Needs canvas_EpisodeInfo to be set. It resets the file animation, hides the episode info
		/// after 0.01 s and hands off to slots 2–5 at once, without the 0.333 s wait that SetAni
		/// uses.
		/// </summary>
		IEnumerator PointOutCloseSetAni()
			{
				GameFlow.Flow.canvas_EpisodeInfo.EpisodeFileAni.Play("Epd_file_nomal", -1);

				yield return new WaitForSeconds(0.01f);

				GameFlow.Flow.canvas_EpisodeInfo.gameObject.SetActive(false);

				// 모든 메뉴의 Ani를 재생해야됨
				Ani[1].enabled = false;

				Ani[2].enabled = true;
				Ani[3].enabled = true;
				Ani[4].enabled = true;
				Ani[5].enabled = true;
				
				GameFlow.Flow.canvas_InGameMenu.Ani[2].Play("menu_xnomal_ani", -1);
				GameFlow.Flow.canvas_InGameMenu.Ani[3].Play("menu_xnomal_ani", -1);
				GameFlow.Flow.canvas_InGameMenu.Ani[4].Play("menu_xnomal_ani", -1);
				GameFlow.Flow.canvas_InGameMenu.Ani[5].Play("menu_xnomal_ani", -1);

				if(GameFlow.Flow.EvidenceGetBase != GameFlow.Flow.EvidenceGetCount)	// 증거 다 모았을경우
					{
						Info_EvidenceObj.gameObject.SetActive(false);
						Info_EvidenceObj2.gameObject.SetActive(true);
					}
				else	// 결말을 증거를 다 갖고 있지 않습나다.
					{
						Info_EvidenceObj.gameObject.SetActive(true);
						Info_EvidenceObj2.gameObject.SetActive(false);
					}
			}
		
		/// <summary>
		/// Caches the popup canvas the first time, scaled to 3 by 3 by 1, then opens it with
		/// localized text and the EpisodeSelectMove type so that confirming leaves the episode.
		/// </summary>
		public void EpisodeScene()
			{
				#region Localizing

					string strMessage = GameFlow.GetStringTex("MsgExitEpisode");
					string strBtnOK = GameFlow.GetStringTex("btnOk");
					string strBtnCancle = GameFlow.GetStringTex("btnCancel");

				#endregion

				if(GameFlow.Flow.canvas_Popup == null)
					{
						GameObject PopupObj = GameObject.Find("Canvas").GetComponent<CanvasBase>().canvas_Popup.gameObject;

						PopupObj.transform.localScale = new Vector3(3.0f, 3.0f, 1.0f);
						PopupObj.name = PopupObj.name.Replace("(Clone)", string.Empty);
						GameFlow.Flow.canvas_Popup = PopupObj.GetComponent<Canvas_Popup>();
					}

				GameFlow.Flow.canvas_Popup.gameObject.SetActive(true);
				GameFlow.Flow.canvas_Popup.SetPopup(1, 0, strBtnOK, strMessage, strBtnCancle, string.Empty, string.Empty, Canvas_Popup.OpenPopupType.EpisodeSelectMove);
			}
		
		/// <summary>
		/// Skips the check while any arrest, arrest-result or epilogue canvas is active. Past those
		/// checks it reads gvrMain without a null test, so gvrMain must exist while bCheckOpen is
		/// set.
		/// </summary>
		public void CheckingCamera()	// 메뉴 확인 및 진행
			{
				if(GameFlow.Flow.canvas_Arrest != null && GameFlow.Flow.canvas_Arrest.gameObject.activeSelf == true) return;
				if(GameFlow.Flow.canvas_ArrestFail != null && GameFlow.Flow.canvas_ArrestFail.gameObject.activeSelf == true) return;
				if(GameFlow.Flow.canvas_ArrestSucess_EP1 != null && GameFlow.Flow.canvas_ArrestSucess_EP1.gameObject.activeSelf == true) return;
				if(GameFlow.Flow.canvas_ArrestSucess_EP2 != null && GameFlow.Flow.canvas_ArrestSucess_EP2.gameObject.activeSelf == true) return;
				if(GameFlow.Flow.canvas_ArrestSucess_EP3 != null && GameFlow.Flow.canvas_ArrestSucess_EP3.gameObject.activeSelf == true) return;
				if(GameFlow.Flow.epilogue != null && GameFlow.Flow.epilogue.gameObject.activeSelf == true) return;

				Vector3 LookPos = GameFlow.Flow.gvrMain.TempPrefabs.transform.position;	// 카메라의 타겟이 되는 위치
				Vector3 CameraPos = GameFlow.Flow.gvrMain.transform.position;			// 카메라 위치
				Vector3 EvidenceTr = transform.position;						// 증거의 현재 위치

				// 증거에서 카메라까지 라인을 긋기 (증거의 높이와 동일한 벡터)
				Vector3 DownLookPos = new Vector3(LookPos.x, EvidenceTr.y, LookPos.z);		// 카메라의 타겟팅이 되는 위치를 증거의 벡터과 동일하게 설정함
				Vector3 DownCameraPos = new Vector3(CameraPos.x, EvidenceTr.y, CameraPos.z);	// 카메라 위치를 증거의 벡터과 동일하게 설정함

				// 벡터 각도 구하기 (각도를 비교해서 메뉴를 열지 닫을지 확인)
				VectorAngle = Vector3.Angle((DownCameraPos - EvidenceTr), (DownCameraPos - DownLookPos));
				
				// With the evidence panel open, num_evidence 4 gives 22.5 × 4 × 0.5 + 45 = 90°,
				// and 8 gives 135°.
				if(EvidenceObj.activeSelf == true)
					Angle = (22.5f * GameFlow.Flow.num_evidence * 0.5f) + 45;		// 박스의 크기, 증거 갯수에 따라 확인 콜라이더 수치
				else
					Angle = 90;	// 기본 수치

				// The test is strictly greater, so a measured angle exactly equal to the threshold
				// keeps the menu open. On close, any open episode info, button, popup and evidence
				// info popup are hidden, and the game state goes back to Base.
				if(Angle < VectorAngle)		// 일정 각도를 넘어 섰을경우 닫기
					{
						VectorAngle = 0;
						CloseMenu();

						if(GameFlow.Flow.canvas_EpisodeInfo != null && GameFlow.Flow.canvas_EpisodeInfo.gameObject.activeSelf == true)
							{
								if(GameFlow.Flow.canvas_Button != null)
									GameFlow.Flow.canvas_Button.gameObject.SetActive(false);

								GameFlow.Flow.canvas_EpisodeInfo.gameObject.SetActive(false);
							}
							
						if(GameFlow.Flow.canvas_Popup != null && GameFlow.Flow.canvas_Popup.gameObject.activeSelf == true)
							GameFlow.Flow.canvas_Popup.gameObject.SetActive(false);

						if(GameFlow.Flow.canvas_EvidenceInfoPopup != null && GameFlow.Flow.canvas_EvidenceInfoPopup.gameObject.activeSelf == true)
							GameFlow.Flow.canvas_EvidenceInfoPopup.gameObject.SetActive(false);

						GameFlow.Flow.SetInGameState(GameFlow.InGameState.Base);
					}
			}
	}
