using UnityEngine;

/// <summary>
/// The game's part of the "Gvr" rig: the anchors panels are placed at, the scene planes it shows
/// and hides, and the viewer whose VR mode the V key switches.
/// </summary>
public class GvrMain : MonoBehaviour
{
    public GameObject Navigation;       // guide captions (Navigation component)
    public GameObject TempHead;         // the head that looks around
    public GameObject TempBagObj;       // where the in-game menu sits
    public GameObject TempPrefabs;      // where panels are placed, kept in front of the head
    public GameObject TempBtnObj;       // where the episode board's buttons sit
    public GameObject PrefabPosObj;     // its yaw turns EpisideScene
    public GameObject EpisideScene;
    public GameObject logostartplane;
    public GameObject epilogueplane;
    public GameObject cameraplane;      // fade plane, Animator state "CameraPlanAni"
    public GvrViewer Viewer;

    private float distance;

    void Awake()
    {
        distance = Vector3.Distance(TempHead.transform.position, TempPrefabs.transform.position);
    }

    /// <summary>
    /// Moves TempPrefabs to where the head looks, as far from it as it was at the start, and turns
    /// it toward the head.
    /// </summary>
    public void SetTempPrefabs()
    {
        TempPrefabs.transform.position = TempHead.transform.position + TempHead.transform.forward * distance;
        TempPrefabs.transform.LookAt(TempHead.transform);
    }
}
