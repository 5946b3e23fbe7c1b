/*
 * Plays camera moves between numbered stops along Bezier paths and reacts when a move ends. At
 * start, each slot of arrPath is filled from a scene object named "<tens>to<ones>". If that object
 * is absent, the slot gets the shared "non" animator, and every slot's AnimationFinished event is
 * wired to pathFinish. playPath(start, end) turns colliders off, loops the step sound on channel 3
 * and plays slot start*10+end. pathFinish then sets the current waypoint from
 * GameFlow.Flow.stName, restores colliders and chains into a test replay, evidence effects, a
 * tutorial coroutine or the Office1 scene. bMoving stays true from onPlayPath until pathFinish or
 * a -1 index.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using System.Collections;
using System.Collections.Generic;

public class CameraBez_Manager : MonoBehaviour
{
    /// <summary>
    /// Indexed by start*10+end, so 90 slots cover start stops 0–8 and end stops 0–9; slot 23 holds
    /// the move from stop 2 to stop 3.
    /// </summary>
    public CameraPathBezierAnimator[] arrPath = new CameraPathBezierAnimator[90];
    private bool bMoving;
    private int currentPath;
    /// <summary>
    /// Shared fallback animator put in every slot that has no path object of its own; it is found
    /// once by the name "non" and then reused.
    /// </summary>
    public CameraPathBezierAnimator NonAnimator;
    public GameObject ParentObj;
    /// <summary>
    /// Looked up by the name "CameraManager" the first time Finish or pathFinish needs it, when it
    /// was not assigned beforehand.
    /// </summary>
    public GameObject CameraManagerObj;

    private void Start()
    {
        initVals();
    }

    private void initVals()
    {
        bMoving = false;
        currentPath = 0;
        // Example: i = 47 gives start 4 and end 7, so the object named "4to7" is searched for slot
        // 47.
        for (int i = 0; i < arrPath.Length; i++)
        {
            int start = i / 10; //10의 자릿수
            int end = i % 10; //1의 자릿수
            String note = start + "to" + end;
           
            if (GameObject.Find(note) != null)
            {
                arrPath[i] = GameObject.Find(note).GetComponent<CameraPathBezierAnimator>();
            }
            else
            {
                // Only the first slot without a path object pays for the lookup of "non"; later
                // ones reuse the cached NonAnimator.
                if (NonAnimator == null)
                {
                    NonAnimator = GameObject.Find("non").GetComponent<CameraPathBezierAnimator>();
                    arrPath[i] = NonAnimator;
                }
                else
                {
                    arrPath[i] = NonAnimator;
                }
            }
           
          CameraPathBezierAnimator tt = arrPath[i];
          // Removing the handler before adding it leaves one subscription per animator. Without
          // this, the shared NonAnimator, which fills many slots, would call pathFinish once for
          // every slot it fills.
          tt.AnimationFinished -= pathFinish;

          tt.AnimationFinished += pathFinish;
        }
        
    }

    public bool getIsMoving()
    {
        return bMoving;
    }

    /// <summary>
    /// Public entry for a move. It turns off all colliders through this object's ColliderActive,
    /// starts the looping step sound on channel 3, then plays the slot for idxStart to idxEnd.
    /// </summary>
    public void playPath(int idxStart, int idxEnd)
    {
        
        GetComponent<ColliderActive>().AllActiveOff(String.Empty);
        
        SoundManager.Audio.SoundPlay(3, "sfx_step", true);

        onPlayPath(idxStart, idxEnd);
        
    }

    /// <summary>
    /// Stops the step sound, re-enables aiming and restarts the GameFlow timer. Colliders come back
    /// only when the target name contains "waypoint" or "raycast_sign". A used evidence search item
    /// is handled in preference to returning to Office1 from the Base waypoint.
    /// </summary>
    public void Finish()
    {
        SoundManager.Audio.SoundPause(3);
        GameFlow.Flow.AimCheck = true;
        GameFlow.Flow.startTime = DateTime.Now;
        
        if (CameraManagerObj == null)
        {
            CameraManagerObj = GameObject.Find("CameraManager");
        }
        
        if (GameFlow.Flow.stName.Contains("waypoint") || GameFlow.Flow.stName.Contains("raycast_sign"))
        {
            CameraManagerObj.GetComponent<ColliderActive>().AllActiveOn();
        }
        

        if (GameFlow.Flow.EvidenceSearchItemUsed)
        {
            GameFlow.Flow.EvidenceSearchItemUsed = false;
            CameraManagerObj.GetComponent<ColliderActive>().EffectActiveOnOff(GameFlow.Flow.EvidenceSearchItem.ToString(), true);
        } 
        else if (GameFlow.Flow.CurrentWayPoint == GameFlow.WayPoint.Base)
        {
            GameFlow.Flow.bMove = false;
            GameFlow.Flow.SetGameState(GameFlow.GameFlowState.EpisodeSelect);
            GameFlow.Flow.SetInGameState(GameFlow.InGameState.Base);
            SceneManager.LoadSceneAsync("Office1");
        }
    }

    /// <summary>
    /// Started by name from pathFinish after arriving at waypoint2 while tutorial 4 is still open.
    /// It waits one second, then shows tutorial row 4's dialogue. The voice clip plays only when
    /// the VoiceSound preference is 0, which is also what GetInt returns for a key never saved.
    /// Finally it creates the OutlineController on demand and highlights the object named
    /// "raycast_sign200".
    /// </summary>
    IEnumerator TutorialCheck()
    {
        yield return new WaitForSeconds(1.0f);
        if (GameFlow.Flow.Tutorial[4] == false)
        {
            if (GameFlow.Flow.gvrMain == null)
            {
                GameFlow.Flow.gvrMain = GameObject.Find("Gvr").GetComponent<GvrMain>();
            }
            GameFlow.Flow.gvrMain.Navigation.GetComponent<Navigation>().SetTutorialInfo(CsvLoading.Csv.TutorialData[4]["dialogue"].ToString(), 4);

            if (PlayerPrefs.GetInt("VoiceSound") == 0)
            {
                SoundManager.Audio.SoundOn(4);
                SoundManager.Audio.SoundPlay(4, CsvLoading.Csv.TutorialData[4]["sfx"].ToString(), false);
            }

            if (GameFlow.Flow.outlineControl == null)
            {
                GameFlow.Flow.outlineControl = GameFlow.Flow.gameObject.AddComponent<OutlineController>();
            }
            GameFlow.Flow.Tutorial4 = true;
            CameraManagerObj.GetComponent<ColliderActive>().EvidenceOutLine(true);
            GameFlow.Flow.outlineControl.PressObject(GameObject.Find("raycast_sign200"));
        }
        // When tutorial 5 is still open, the same highlight on "raycast_sign200" is applied,
        // creating the OutlineController on demand in the same way.
        if (GameFlow.Flow.Tutorial[5] == false)
        {
            if (GameFlow.Flow.outlineControl == null)
            {
                GameFlow.Flow.outlineControl = GameFlow.Flow.gameObject.AddComponent<OutlineController>();
            }
            GameFlow.Flow.Tutorial4 = true;
            CameraManagerObj.GetComponent<ColliderActive>().EvidenceOutLine(true);
            GameFlow.Flow.outlineControl.PressObject(GameObject.Find("raycast_sign200"));
        }
    }

    /// <summary>
    /// Handler for every path's AnimationFinished event. In episode selection, control goes
    /// straight to AimManager. Otherwise the waypoint comes from the name of the target that
    /// started the move and colliders are restored. Then at most one follow-up runs, in this
    /// priority: queued test replay, used search item, waypoint2 tutorial, return to Office1 from
    /// Base.
    /// </summary>
    private void pathFinish()
    {
        bMoving = false;
        SoundManager.Audio.SoundPause(3);
        GameFlow.Flow.AimCheck = true;
        GameFlow.Flow.startTime = DateTime.Now;
        
        if (GameFlow.Flow.CurrentGameState == GameFlow.GameFlowState.EpisodeSelect)
        {
            GameFlow.Flow.AimManager.EpisodeSelect_Move();
        }
        else
        {
            // Named targets map directly: "waypoint1" to "waypoint6" give One to Six, and "Door"
            // gives Base. Any other name leaves the waypoint unchanged here.
            switch (GameFlow.Flow.stName)
            {
                case "waypoint1":
                    GameFlow.Flow.SetWayPoint(GameFlow.WayPoint.One);
                    break;
                case "waypoint2":
                    GameFlow.Flow.SetWayPoint(GameFlow.WayPoint.Two);
                    break;
                case "waypoint3":
                    GameFlow.Flow.SetWayPoint(GameFlow.WayPoint.Three);
                    break;
                case "waypoint4":
                    GameFlow.Flow.SetWayPoint(GameFlow.WayPoint.Four);
                    break;
                case "waypoint5":
                    GameFlow.Flow.SetWayPoint(GameFlow.WayPoint.Five);
                    break;
                case "waypoint6":
                    GameFlow.Flow.SetWayPoint(GameFlow.WayPoint.Six);
                    break;
                case "Door":
                    GameFlow.Flow.SetWayPoint(GameFlow.WayPoint.Base);
                    break;
                
            }
            if (GameFlow.Flow.stName.Contains("raycast_sign"))
            {
                // The digits after "raycast_sign" pick the waypoint by hundreds: "raycast_sign250"
                // parses to 250, which falls in 200–299 and gives WayPoint.Two. Numbers outside
                // 100–699 leave the waypoint as it is, and a suffix that is not an integer makes
                // Int32.Parse throw.
                int signNo = Int32.Parse(GameFlow.Flow.stName.Replace("raycast_sign", String.Empty));
                if (signNo >= 100 && signNo < 200)
                {
                    GameFlow.Flow.SetWayPoint(GameFlow.WayPoint.One);
                }
                else if (signNo >= 200 && signNo < 300)
                {
                    GameFlow.Flow.SetWayPoint(GameFlow.WayPoint.Two);
                }
                else if (signNo >= 300 && signNo < 400)
                {
                    GameFlow.Flow.SetWayPoint(GameFlow.WayPoint.Three);
                }
                else if (signNo >= 400 && signNo < 500)
                {
                    GameFlow.Flow.SetWayPoint(GameFlow.WayPoint.Four);
                }
                else if (signNo >= 500 && signNo < 600)
                {
                    GameFlow.Flow.SetWayPoint(GameFlow.WayPoint.Five);
                }
                else if (signNo >= 600 && signNo < 700)
                {
                    GameFlow.Flow.SetWayPoint(GameFlow.WayPoint.Six);
                }
            }
                
            if (CameraManagerObj == null)
            {
                CameraManagerObj = GameObject.Find("CameraManager");
            }
            // All colliders come back after every in-game move, before any follow-up below turns
            // them off again.
            CameraManagerObj.GetComponent<ColliderActive>().AllActiveOn();

            // A queued test move runs at once: colliders go off again and the flag is cleared so
            // the next finish does not replay it. The new path then starts from nPoint to nEnd.
            // The waypoint is set to that destination right away, before the path ends; nEnd 0
            // means Base.
            if (GameFlow.Flow.bCameraTest)
            {
                CameraManagerObj.GetComponent<ColliderActive>().AllActiveOff(String.Empty);
                GameFlow.Flow.bCameraTest = false;
                playPath(GameFlow.Flow.nPoint, GameFlow.Flow.nEnd);
                switch (GameFlow.Flow.nEnd)
                {
                    case 1:
                        GameFlow.Flow.SetWayPoint(GameFlow.WayPoint.One);
                        break;
                    case 2:
                        GameFlow.Flow.SetWayPoint(GameFlow.WayPoint.Two);
                        break;
                    case 3:
                        GameFlow.Flow.SetWayPoint(GameFlow.WayPoint.Three);
                        break;
                    case 4:
                        GameFlow.Flow.SetWayPoint(GameFlow.WayPoint.Four);
                        break;
                    case 5:
                        GameFlow.Flow.SetWayPoint(GameFlow.WayPoint.Five);
                        break;
                    case 6:
                        GameFlow.Flow.SetWayPoint(GameFlow.WayPoint.Six);
                        break;
                    case 0:
                        GameFlow.Flow.SetWayPoint(GameFlow.WayPoint.Base);
                        break;
                }
            }
                
            else if (GameFlow.Flow.EvidenceSearchItemUsed)
            {
                GameFlow.Flow.EvidenceSearchItemUsed = false;
                CameraManagerObj.GetComponent<ColliderActive>().EffectActiveOnOff(GameFlow.Flow.EvidenceSearchItem.ToString(), true);
                // The prompt shows the collected count (the size of GetEpisodeEvidenceData)
                // against num_evidence; the coroutine adds the highlight one second later.
                if (GameFlow.Flow.Tutorial[4] == false && GameFlow.Flow.stName == "waypoint2")
                {
                    GameFlow.Flow.gvrMain.Navigation.GetComponent<Navigation>().SetInfo(GameFlow.GetStringTex("guideCollectTit"), String.Format(GameFlow.GetStringTex("guideCollectDesc"), CsvLoading.Csv.GetEpisodeEvidenceData.Count, GameFlow.Flow.num_evidence), String.Empty);
                    StartCoroutine("TutorialCheck");
                }
            }
            else if (GameFlow.Flow.Tutorial[4] == false && GameFlow.Flow.stName == "waypoint2")
            {
                GameFlow.Flow.gvrMain.Navigation.GetComponent<Navigation>().SetInfo(GameFlow.GetStringTex("guideCollectTit"), String.Format(GameFlow.GetStringTex("guideCollectDesc"), CsvLoading.Csv.GetEpisodeEvidenceData.Count, GameFlow.Flow.num_evidence), String.Empty);
                StartCoroutine("TutorialCheck");
            }
            else if (GameFlow.Flow.CurrentWayPoint == GameFlow.WayPoint.Base)
            {
                // Arriving at Base leaves the episode: movement is cleared, the state returns to
                // episode selection and Office1 loads asynchronously.
                GameFlow.Flow.bMove = false;
                GameFlow.Flow.SetGameState(GameFlow.GameFlowState.EpisodeSelect);
                SceneManager.LoadSceneAsync("Office1");
            }
        }
    }

    /// <summary>
    /// Appends an evidence row to the episode's collected list unless a row with an equal "ev_no"
    /// is already there. object.Equals compares the boxed values, so an int 3 and a string "3"
    /// count as different. Example: with ev_no 1 and 2 stored, adding ev_no 2 does nothing. Adding
    /// ev_no 5 appends it and, if the list now holds num_evidence rows, sets AllEvidenceGet.
    /// </summary>
    public  void GetEpisodeEvidenceDataAdd(Dictionary<string, object> evidenceData)
    {
        if (CsvLoading.Csv.GetEpisodeEvidenceData.Count == 0)
        {
            CsvLoading.Csv.GetEpisodeEvidenceData.Add(evidenceData);
        }
        else
        {
            bool isMatch = true;
            for (int i = 0; i < CsvLoading.Csv.GetEpisodeEvidenceData.Count; i++)
            {
                if (Equals(CsvLoading.Csv.GetEpisodeEvidenceData[i]["ev_no"], evidenceData["ev_no"]))
                {
                    isMatch = false;
                }
            }
            if (isMatch)
            {
                CsvLoading.Csv.GetEpisodeEvidenceData.Add(evidenceData);
                if(CsvLoading.Csv.GetEpisodeEvidenceData.Count == GameFlow.Flow.num_evidence)
                    GameFlow.Flow.AllEvidenceGet = true;
            }
        }
    }

    /// <summary>
    /// Packs the pair into a slot index, so (3, 1) gives 31. idxStart must be 0–8 and idxEnd 0–9 to
    /// stay inside the 90 slots; (0, -1) gives -1, which playPath treats as no move.
    /// </summary>
    private void onPlayPath(int idxStart, int idxEnd)
    {
        bMoving = true;
        int idx = idxStart*10 + idxEnd;
        playPath(idx);
    }

    /// <summary>
    /// Rewinds the animator in slot idx with Seek(0) before Play and records it as currentPath;
    /// index -1 only clears bMoving.
    /// </summary>
    private void playPath(int idx)
    {
        if (idx == -1)
        {
            bMoving = false;
            return;
        }

        CameraPathBezierAnimator path = arrPath[idx];
        currentPath = idx;
        path.Seek(0);
        path.Play();
    }
}
