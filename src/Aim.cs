/*
 * Keeps this object floating on the viewer's gaze ray and holds press and selection flags that
 * other objects can read. Update moves it along the csFwd gaze every frame while
 * GameFlow.Flow.AimTransform is set. The press methods only change fields, and getSelect reports
 * the selection flag.
 */
using UnityEngine;
using System.Collections;

public class Aim : MonoBehaviour {
    public ForwardDirection csFwd;
    private float delta = 5f;
    private bool isSelect = false;

    private bool isPress = false;
    private int pressCount = 0;
    private float distSeconds = 0;
    private float WaitSeconds = 1f;

    private int idxPress = 0;

    void Start()
    {

    }

    float framesPerSecond;
    [SerializeField]
    public bool bTempTest = false;

    [SerializeField]
    public float Secondtime = 0;

    [SerializeField]
    public GameObject AimObj;

    [SerializeField]
    public float AimSecondtime = 0;

    [SerializeField]
    public float AimWaitSeconds = 4f;


    void Update()
    {

        if (GameFlow.Flow.AimTransform != null)
        {


            var gaze = this.csFwd.Gaze;
            // Target is the point 5 units from the ray's origin along its direction.
            Vector3 newPos = gaze.GetPoint(5f);

            // MoveTowards moves at most delta (5) units per frame, so a target within 5 units is
            // reached in one frame.
            transform.position = Vector3.MoveTowards(transform.position, newPos, this.delta);

            // Faces along the line from the csFwd object to this aim, so its forward axis points
            // away from the viewer.
            transform.rotation = Quaternion.LookRotation(transform.position - this.csFwd.gameObject.transform.position);
        }
    }

    public void onPress()
    {
        isSelect = false;
        isPress = true;

        pressCount = 0;
        distSeconds = 3f;
    }

    public void onRelease()
    {
        isSelect = false;
        isPress = false;

        idxPress = 0;
    }

    public void onPressReset()
    {
        StartCoroutine(resetWithDelay(1f));
    }

    /// <summary>
    /// onRelease clears the flags at once; the counters are cleared again after the delay, which is
    /// in scaled time.
    /// </summary>
    IEnumerator resetWithDelay(float delay)
    {
        this.onRelease();

        yield return new WaitForSeconds(delay);


        pressCount = 0;

        idxPress = 0;

    }

    private void onSelect()
    {
        isPress = false;
        isSelect = true;


    }

    public bool getSelect()
    {
        return isSelect;
    }

}
