/*
 * Reveals stText in a Text component one character at a time after the T key is pressed. Update
 * starts one SetTestText coroutine at a time, guarded by bCheck, until the shown text equals
 * stText; each run waits fTime, shows the current prefix and advances the end index.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text;
using System.Collections;

public class StringBuilderText : MonoBehaviour
{
    public Text text = null;

    public float fTime = 0.001f;

    public string stText;

    StringBuilder m_Builder;
    float ElapsedTime;
    int m_EndIndex = 0;

    public bool bCheck = false;

    // Use this for initialization
    void Start()
    {
        m_Builder = new StringBuilder();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.T))
        {
            m_Builder.Remove(0, m_Builder.Length);
            ElapsedTime = 1.0f;
            m_EndIndex = 1;
            text.text = string.Empty;
            m_Builder.Append(stText);
        }

        if (m_Builder.Length > 0)
        {

            if (!string.Equals(text.text, stText) && !bCheck)
            {
                bCheck = true;
                StartCoroutine("SetTestText");
            }
        }
    }

    IEnumerator SetTestText()
    {
        yield return new WaitForSeconds(fTime);

        text.text = m_Builder.ToString(0, m_EndIndex);
        // ElapsedTime counts characters as a float and is truncated to the index; with a
        // fixedDeltaTime of 0.02 it takes 50 runs to add one character.
        ElapsedTime += Time.fixedDeltaTime;
        m_EndIndex = (int)ElapsedTime;
        if (m_EndIndex > m_Builder.Length)
        {
            m_EndIndex = m_Builder.Length;
        }

        bCheck = false;
    }
}
