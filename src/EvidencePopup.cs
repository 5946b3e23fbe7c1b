using System.Collections.Generic;
using UnityEngine;

public class EvidencePopup : MonoBehaviour
{
    private Dictionary<string, object> EvidenceData = new Dictionary<string, object>();

    private float time;

    private bool bDrawLine;
    private bool bDrawText;

    private bool bCheck;

    private void Start()
    {

    }

    void Update()
    {
        // The view check runs only while bCheck is set.
        if (bCheck)
            CheckingCamera();
    }

    public void CheckingCamera()
    {
        Vector3 pos = Camera.main.WorldToScreenPoint(transform.position);

        // Screen coordinates outside 0..width or 0..height, or a point behind the camera, mean the
        // popup has left the camera view.
        if (pos.x > Screen.width || pos.x < 0 || pos.y > Screen.height || pos.y < 0 || pos.z < 0)
        {
            Destroy(gameObject);
            bCheck = false;
        }
    }
}
