/*
 * Runs a hold-to-start button. SelectBtn shows a fill image, Update grows it over WaitSeconds, and
 * a full fill hides canvas_Start and calls StartOffice. ReleaseBtn hides the image and resets the
 * timer and sound flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class Canvas_Start : MonoBehaviour {

		public GameObject [] StartObj = new GameObject[2];
	
		public float Secondtime= 0.0f;
	
		public bool bCheck = false;
	
		public float WaitSeconds = 2.5f;

		public void SelectBtn()
		{
			// A repeated select while the image is already shown does not restart the fill.
			if(StartObj[1].activeSelf == false){
			
				StartObj[1].SetActive(true);
				
				Secondtime = 0.0f;
					
				StartObj[1].GetComponent<Image>().fillAmount = Secondtime;
				
			}
			
		}
		
		public void ReleaseBtn()
		{
			StartObj[1].SetActive(false);
				
			Secondtime = 0.0f;
				
			StartObj[1].GetComponent<Image>().fillAmount = Secondtime;
			
			bCheck = false;
			
		}
	
	void Update () {
		
		// Nothing progresses until GameFlow and SoundManager exist and AssetBundleLoad is false.
		if(null != GameFlow.Flow && null != SoundManager.Audio && GameFlow.Flow.AssetBundleLoad == false){
			
			
			if(StartObj[1].activeSelf == true){
			
				Secondtime += Time.deltaTime;
				
				// With WaitSeconds 2.5, holding for 1.25 s gives a fill of 0.5.
				StartObj[1].GetComponent<Image>().fillAmount = Secondtime / WaitSeconds;
				
				if(StartObj[1].GetComponent<Image>().fillAmount >= 1 ){
				
					GameObject.Find("canvas_Start").SetActive(false);
					
					GameObject.Find("EpisodeSelectSceneObj").GetComponent<EpisodeSelectScene>().StartOffice();
					
				}
				
				// bCheck lets the eye sound play once per hold, and not at all once bOffice is
				// set.
				if(bCheck == false && GameFlow.Flow.bOffice == false)
				{
			SoundManager.Audio.SoundPlay(3,"sfx_eye",false);
					bCheck = true;
				}
			}	
		}
		
	}
	
}
