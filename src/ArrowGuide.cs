/*
 * Drives on-screen guide markers for three waypoints and four pieces of evidence, plus an
 * all-evidence menu marker. Marker objects are shown or hidden directly, while the matching bool
 * flags only record that a marker was ever switched on: the check setters set flags to true and
 * never clear them. SetArrowGuide(0) saves which markers are visible into the Temp arrays and
 * hides them all, and SetArrowGuide(1) restores them, so a 0 call must come before each 1 call.
 */
using UnityEngine;

public class ArrowGuide : MonoBehaviour
{
    public bool                EpisodeEvidenceAllGet;
    public GameObject        EpisodeEvidenceAllGetObj;
    public bool                EpisodePointOut;

    public bool                MenuGuide;

    public bool[] EpisodeWayPoint = new bool[3];
    public GameObject[] EpisodeWayPointObj = new GameObject[3];

    public bool[] EpisodeEvidence = new bool[4];
    public GameObject[] EpisodeEvidenceObj = new GameObject[4];

    public bool[] TempEpisodeWayPoint = new bool[3];
    public bool[] TempEpisodeEvidence = new bool[4];

    /// <summary>
    /// Waypoint indexes run 0 to 2 and evidence indexes 0 to 3; anything else throws
    /// IndexOutOfRangeException.
    /// </summary>
    public void SetWayPoint(int num, bool active)
    {        
        EpisodeWayPointObj[num].SetActive(active);
    }

    public void SetWayPointCheck(int num, bool active)
    {
        // A false argument leaves the flag as it was, so once set it stays true.
        if(active)
            EpisodeWayPoint[num] = true;
    }

    public void SetEvidence(int num, bool active)
    {            
        EpisodeEvidenceObj[num].SetActive(active);     
    }

    public void SetEvidenceCheck(int num, bool active)
    {
        if (active)
            EpisodeEvidence[num] = true;        
    }

    public void SetMenu(bool active)
    {
        // The menu marker object follows the argument both ways, but its flag can only become
        // true.
        EpisodeEvidenceAllGetObj.SetActive(active);

        if (active)
            EpisodeEvidenceAllGet = true;
    }

    public void SetMenuPointOut(bool active)
    {
        if (active)
            EpisodePointOut = true;
    }

    public void SetArrowGuide(int type)
    {
        // Type values other than 0 and 1 do nothing.
        if (type == 0)
        {
            for (int i = 0; i < 3; i++)
            {
                // The visible state is saved before hiding; reversing these two lines would save
                // false for every marker.
                TempEpisodeWayPoint[i] = EpisodeWayPointObj[i].activeSelf;
                EpisodeWayPointObj[i].SetActive(false);
            }

            for (int i = 0; i < 4; i++)
            {
                TempEpisodeEvidence[i] = EpisodeEvidenceObj[i].activeSelf;
                EpisodeEvidenceObj[i].SetActive(false);
            }
        }
        else if (type == 1)
        {
            for (int i = 0; i < 3; i++)
            {
                EpisodeWayPointObj[i].SetActive(TempEpisodeWayPoint[i]);
                // Clearing after the restore means a second type 1 call without a new type 0 hides
                // every marker.
                TempEpisodeWayPoint[i] = false;
            }

            for (int i = 0; i < 4; i++)
            {
                EpisodeEvidenceObj[i].SetActive(TempEpisodeEvidence[i]);
                TempEpisodeEvidence[i] = false;
            }
        }
    }
}
