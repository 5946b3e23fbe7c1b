using UnityEngine;

//아웃게임 관리 클래스
public class Canvas_OutGame : MonoBehaviour {	
	// Use this for initialization
	void Start ()
    {        
	}
	
	// Update is called once per frame
	void Update ()
    {	
	}
}
