/*
 * At startup, switches on every assigned background-music object when the BGSound preference is 0;
 * otherwise the objects are left as they are.
 */
using UnityEngine;

public class BgmPlay : MonoBehaviour 
{
    public GameObject[] BgmObj = new GameObject[10];

	// Use this for initialization
	void Start ()
    {
        // GetInt returns 0 for a missing key, so music is on by default.
        if (PlayerPrefs.GetInt("BGSound") == 0)
        {
            for(int i = 0; i<10; i++)
            {
                if(BgmObj[i] != null)
                    BgmObj[i].SetActive(true);
            }        
        }
	}	
}
