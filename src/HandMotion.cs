using UnityEngine;

/// <summary>
/// The hand that picks up a carried piece of evidence. SetCatch hides the piece in the scene,
/// Update brings its copy (target) to the hand, and the finished catch records the piece through
/// AimManager.EvidenceGetThink.
/// </summary>
public class HandMotion : MonoBehaviour
{
    public Transform target;
    public GameObject original;
    public Canvas_EvidencePopup evidencePopup;

    // Seconds the copy takes to reach the hand.
    private const float CatchTime = 0.5f;

    private bool bCatch;
    private float speed;

    public void SetCatch()
    {
        original.SetActive(false);
        speed = Vector3.Distance(target.position, transform.position) / CatchTime;
        bCatch = true;
    }

    void Update()
    {
        if (!bCatch)
            return;

        target.position = Vector3.MoveTowards(target.position, transform.position, speed * Time.deltaTime);

        if (target.position == transform.position)
        {
            bCatch = false;
            // The hand holds the copy from now on; destroying the hand drops it.
            target.parent = transform;
            // The popup turns to the viewer in its small form, without the pointer line.
            evidencePopup.SetRotatePopup(false);
            GameFlow.Flow.AimManager.EvidenceGetThink();
        }
    }
}
