/*
 * Slides the camera object toward a target point at a fixed speed each frame. On start it switches
 * GameFlow to the in-game state whenever the active scene is not EpisodeSelect.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Camera_Manager : MonoBehaviour
{
    public GameObject cam;
    private Vector3 vDest;
    private bool isMoving;
    public float moveSpeed;
    public AudioSource audio;
    private float deltaTime;

    // Use this for initialization
    private void Start()
    {
     
        if (!SceneManager.GetActiveScene().name.Equals("EpisodeSelect"))
        {
            GameFlow.Flow.SetGameState(GameFlow.GameFlowState.InGame);
        }
    }

    // Update is called once per frame
    private void Update()
    {
        if (isMoving)
        {
            // MoveTowards advances at most moveSpeed units per second: at moveSpeed 5 and 60 fps
            // that is about 0.083 per frame. Within 0.1 of the target, the camera snaps there and
            // stops.
            cam.transform.position = Vector3.MoveTowards(cam.transform.position, vDest, Time.deltaTime * moveSpeed);

            if (Vector3.Distance(cam.transform.position, vDest) < 0.1f)
            {
                cam.transform.position = vDest;
                isMoving = false;
            }
        }
    }

    public void setCameraPosition(Vector3 v)
    {
        cam.transform.position = v;
    }

    /// <summary>
    /// A request made while a move is running is ignored, and the current target is kept.
    /// </summary>
    public void moveCamera(Vector3 dest)
    {
        if (!isMoving)
        {
            vDest = dest;
            isMoving = true;
        }
    }

    public bool getIsMoving()
    {
        return isMoving;
    }    
}
