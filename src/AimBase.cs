/*
 * Animates a gaze cursor while a press is held and flags a selection when its 49-frame animation
 * completes. Start loads the idle texture and the icon and foot frame sets. Update shows one frame
 * per rendered frame while isPress is set and picks the frame set from GameFlow.Flow.stPressName.
 * onRelease and onPressReset restore the idle texture, and getSelect reports completion.
 */
using UnityEngine;
using System.Collections;

public class AimBase : MonoBehaviour
{
    public ForwardDirection csFwd;
    private float delta = 5f;
    private bool isSelect = false;

    Texture2D aim_nor;
    Texture2D[] aims;
    Texture2D[] aims_foot;

    private bool isPress = false;
    private int pressCount = 0;
    private float distSeconds = 0;

    private int idxPress = 0;

    void Start()
    {
        isSelect = false;

        isPress = false;
        pressCount = 0;
        distSeconds = 3f;

        idxPress = 0;

        aim_nor = (Texture2D)Resources.Load("Canvas/Aim/target1");

        // Each array holds 49 frames, indexes 0 to 48, which matches the wrap at 48 in Update.
        aims = new Texture2D[49];
        aims_foot = new Texture2D[49];

        for (int i = 0; i < aims.Length; i++)
        {
            string idx = string.Empty;
            // Pads single digits, so the resource names run icon00 to icon48 and foot00 to foot48.
            if (i < 10) idx = "0" + i;
            else idx = i.ToString();
            aims[i] = (Texture2D)Resources.Load("Canvas/Aim/select/icon" + idx);
            aims_foot[i] = (Texture2D)Resources.Load("Canvas/Aim/select/foot" + idx);
        }
    }

    float framesPerSecond;

    void Update()
    {
        if (isPress)
        {           
            pressCount++;


            if (pressCount > 0)
            {
                // This check runs first, so a name that contains both "waypoint" and "StartButton"
                // still gets the foot frames.
                if (GameFlow.Flow.stPressName.Contains("waypoint"))
                {
                    string idx = string.Empty;
                    if (idxPress < 10) idx = "0" + idxPress;
                    else idx = idxPress.ToString();

                    // Renderer.material returns this renderer's own material instance, so other
                    // objects that share the material keep their texture.
                    this.gameObject.GetComponent<Renderer>().material.SetTexture("_MainTex", aims_foot[idxPress]);
                }
                else if(!GameFlow.Flow.stPressName.Contains("StartButton"))
                {
                    string idx = string.Empty;
                    if (idxPress < 10) idx = "0" + idxPress;
                    else idx = idxPress.ToString();

                    this.gameObject.GetComponent<Renderer>().material.SetTexture("_MainTex", aims[idxPress]);
                }

                // Names containing "StartButton" never advance idxPress, so holding on them never
                // reaches onSelect through this path.
                if (!GameFlow.Flow.stPressName.Contains("StartButton"))
                {
                    // Each index is shown for one rendered frame. After index 48, the 49th frame,
                    // the index wraps to 0 and selection fires, so a hold of 49 frames selects
                    // (about 0.8 s at 60 fps).
                    if (idxPress == 48)
                    {
                        idxPress = 0;
                        onSelect();
                    }
                    else
                    {
                        idxPress++;
                    }
                }

                pressCount = 0;
            }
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
        // Returns the cursor to the idle texture whatever frame was showing.
        this.gameObject.GetComponent<Renderer>().material.SetTexture("_MainTex", aim_nor);
    }

    public void onPressReset()
    {
        StartCoroutine(resetWithDelay(1f));
    }

    IEnumerator resetWithDelay(float delay)
    {
        this.onRelease();

        yield return new WaitForSeconds(delay);


        pressCount = 0;

        idxPress = 0;

    }

    /// <summary>
    /// Clearing isPress stops Update from animating until the next onPress.
    /// </summary>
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
