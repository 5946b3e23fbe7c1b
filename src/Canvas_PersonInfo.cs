/*
 * Fills one person card from an EpisodePersonData row. It picks that row's sprite from the
 * selected episode's sprite set, then sets a victim or suspect label and the person's name.
 */
using UnityEngine;
using UnityEngine.UI;

public class Canvas_PersonInfo : MonoBehaviour {
	
	public int SelectNum = 0;
	
	public Image image;
	
	public Text[] text = new Text[4];
	
	
	public void SetInfo(int num)
	{
		
		SelectNum = num;
		
		string ImgStr = CsvLoading.Csv.EpisodePersonData[num]["per_img"].ToString();
		// The path repeats the "no" column of episode nSelect. For example, no 3 loads
		// "Canvas/Episode/Ep3/3".
		Sprite[] sprites = Resources.LoadAll<Sprite>( "Canvas/Episode/Ep"+CsvLoading.Csv.EpisodeData[GameFlow.Flow.nSelect]["no"].ToString() +"/"+CsvLoading.Csv.EpisodeData[GameFlow.Flow.nSelect]["no"].ToString()) ;
		
		// The first sprite named like per_img is used. If none matches, the image keeps its
		// previous sprite.
		for(int i=0 ; i< sprites.Length;i++){
			
			if(sprites[i].name == CsvLoading.Csv.EpisodePersonData[num]["per_img"].ToString()){
				image.sprite = sprites[i];
				break;
			}
			
		}
		
		
		// A per_type of "0" gives the victim label, and any other value gives the suspect label.
		// Each text pair gets the same string.
		if(string.Equals(CsvLoading.Csv.EpisodePersonData[num]["per_type"].ToString(),"0") == true){
			
			
			text[0].text = GameFlow.GetStringTex("labelVictim");
			text[1].text = GameFlow.GetStringTex("labelVictim");
			
			
		} else{
			
			text[0].text = GameFlow.GetStringTex("labelSuspect");
			text[1].text = GameFlow.GetStringTex("labelSuspect");
			
		}
		
		text[2].text = CsvLoading.Csv.EpisodePersonData[num]["per_name"].ToString();
		text[3].text = CsvLoading.Csv.EpisodePersonData[num]["per_name"].ToString();
		
	}
	
	
}
