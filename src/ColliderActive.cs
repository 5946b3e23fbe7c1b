/*
 * Controls which interaction colliders are live during play. It also flashes one waypoint
 * highlight at a time, toggles evidence effects and tutorial outlines, and ends an event
 * animation. AllActiveOff and AllActiveOn work as a pair: the first disables the colliders of
 * tracked objects, waypoints, the evidence search object and the in-game menu except one named
 * object, and the second re-enables them all. Several arrays hold 16 slots, but the collider and
 * waypoint loops cover only the first 10.
 */
using System.Collections;
using System.Collections.Generic;
using System;

using UnityEngine;
using UnityEngine.UI;

public class ColliderActive : MonoBehaviour
{
    public GameObject EvidenceSearchObj;

    public GameObject[] ColliderObj = new GameObject[16];
    public GameObject[] EffectObj = new GameObject[16];

    public bool bEffectOActiveOn = false;

    public GameObject[] WayPointObj = new GameObject [10];
    public GameObject[] WayPointChildObj = new GameObject [10];

    public GameObject CameraManagerObj;

    public BoxCollider[] TempBoxCollidetObj = new BoxCollider[10];

    public MeshFilter[] meshFilter = new MeshFilter[16];

    public Material[] material = new Material[16];
    public Material[] material2 = new Material[16];

    public bool bEffectOn = false;

    public GameObject EventObj;

    public GameObject TutorialWaypointObj;
    public GameObject TutorialEvidenceObj;

    /// <summary>
    /// Index of the waypoint highlight most recently shown; the WaypointActiveOff timer hides
    /// whichever index Num holds when it fires.
    /// </summary>
    int Num = 0;

    /// <summary>
    /// A different highlight that is still active is hidden and its timer stopped before the new
    /// one is shown for two seconds. Calling again with the same index while it is visible neither
    /// restarts the timer nor changes anything.
    /// </summary>
    public void WaypointChild(int num)
    {
        if (WayPointChildObj[Num].activeSelf && Num != num)
        {
            WayPointChildObj[Num].SetActive(false);
            StopCoroutine("WaypointActiveOff");
        }

        if (!WayPointChildObj[num].activeSelf)
        {
            Num = num;
            WayPointChildObj[num].SetActive(true);
            StartCoroutine("WaypointActiveOff");
        }
    }

    IEnumerator WaypointActiveOff()
    {
        yield return new WaitForSeconds(2f);
        WayPointChildObj[Num].SetActive(false);
    }

    /// <summary>
    /// Hides every highlight in the first ten slots, skipping empty ones.
    /// </summary>
    public void WaypointChild()
    {
        for(int i = 0 ; i < 10 ; i++)
        {
            if (WayPointChildObj[i] != null)
            {
                WayPointChildObj[i].SetActive(false);
            }
        }
    }

    public void WaypointOutLine(bool active)
    {
        if(CsvLoading.Csv.EpisodeData[GameFlow.Flow.nSelect]["ep_id"].ToString() == "201") //튜토리얼인 경우만 색 변경
        {
            TutorialWaypointObj.SetActive(active);
        }
    }

    public void EvidenceOutLine(bool active)
    {
        if (CsvLoading.Csv.EpisodeData[GameFlow.Flow.nSelect]["ep_id"].ToString() == "201") //튜토리얼인 경우만 색 변경
        {
            TutorialEvidenceObj.SetActive(active);
        }
    }

    /// <summary>
    /// Stores obj in the first empty slot of the first ten; when all ten are filled, obj is not
    /// stored.
    /// </summary>
    public void ColliderObjAdd(GameObject obj)
    {
        for (int i = 0; i < 10; i++)
        {
            if(ColliderObj[i] == null)
            {
                ColliderObj[i] = obj;
                break;
            }
        }
    }

    public void AllActiveOff(string name)
    {
        // The collider of the object named name, if any, is left as it is.
        for (int i = 0 ; i < 10 ; i++)
        {
            if (ColliderObj[i] != null && ColliderObj[i].name != name)
            {
                ColliderObj[i].GetComponent<BoxCollider>().enabled = false;
            }
            if (WayPointObj[i] != null && WayPointObj[i].name != name)
            {
                WayPointObj[i].GetComponent<BoxCollider>().enabled = false;
            }
        }
        if (EvidenceSearchObj.name != name)
        {
            EvidenceSearchObj.GetComponent<BoxCollider>().enabled = false;
        }
        GameObject menuObj = GameFlow.Flow.canvas_InGameMenu.GetComponent<Canvas_InGameMenu>().BaseMenuObj;
        if (menuObj.name != name)
        {
            menuObj.GetComponent<BoxCollider>().enabled = false;
        }
    }

    /// <summary>
    /// Turns every tracked collider back on, including the one AllActiveOff spared. Null slots in
    /// the two arrays are skipped, but EvidenceSearchObj and the menu object must exist.
    /// </summary>
    public void AllActiveOn()
    {
        for (int i = 0 ; i < 10 ; i++)
        {
            if (ColliderObj[i] != null)
            {
                ColliderObj[i].GetComponent<BoxCollider>().enabled = true;
            }
            if (WayPointObj[i] != null)
            {
                WayPointObj[i].GetComponent<BoxCollider>().enabled = true;
            }
        }
        EvidenceSearchObj.GetComponent<BoxCollider>().enabled = true;
        GameFlow.Flow.canvas_InGameMenu.GetComponent<Canvas_InGameMenu>().BaseMenuObj.GetComponent<BoxCollider>().enabled = true;

    }

    /// <summary>
    /// The effect index is the row position of the matching ev_no, not the number itself: if ev_no
    /// "3" is row 2, EffectObj[2] is switched. When no row matches, count stays 0 and EffectObj[0]
    /// is switched.
    /// </summary>
    public void EffectActiveOnOff(string evidencenum, bool active)
    {
        int count = 0;
        for (int i = 0; i < CsvLoading.Csv.EpisodeEvidenceData.Count; i++)
        {
            string ID = CsvLoading.Csv.EpisodeEvidenceData[i]["ev_no"].ToString();
            if(string.Equals(ID, evidencenum))
            {
                count = i;
                break;
            }

        }
        // Turning an effect off also resets GameFlow's EvidenceSearchItem to 0.
        if (!active)
        {
            GameFlow.Flow.EvidenceSearchItem = 0;
        }
        bEffectOn = active;
        EffectObj[count].SetActive(active);
    }

    void Update ()
    {
        if(EventObj != null)
        {
            if(EventObj.activeSelf)
            {
                // A normalizedTime above 1 means layer 0 has played past one full length. Hiding
                // EventObj in the same frame stops this check from starting EndEvent again on
                // later frames.
                if (EventObj.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime > 1.0f)
                {
                    EventObj.SetActive(false);
                    StartCoroutine("EndEvent");
                }
            }
        }
	}
    /// <summary>
    /// One second after the event animation ends, the aim arrow is hidden and the in-game state
    /// returns to Base.
    /// </summary>
    IEnumerator EndEvent()
    {
        yield return new WaitForSeconds(1);
        GameFlow.Flow.AimManager.ArrowActive(false);
        GameFlow.Flow.SetInGameState(GameFlow.InGameState.Base);
    }
}
