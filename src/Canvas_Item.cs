/*
 * Shows one shop offer and starts its purchase. Canvas_Court's SetItem passes a CourtData row
 * through ItemSet, which fills the icon, name, price and bonus badge and keeps the row index.
 * ClickPrice opens the shared confirmation popup with its second button wired to ItemBuy. ItemBuy
 * hands that row's product_id to the InAppPurchaser on the court canvas and records the row index
 * in GameFlow.Flow.ShopItemCount.
 */
using UnityEngine;
using UnityEngine.UI;
using Google.ProtocolBuffers;

public class Canvas_Item : MonoBehaviour {
	/// <summary>
	/// Row index into CourtData; ItemBuy reads product_id from this row.
	/// </summary>
	public int Count;
	public string ItemType = string.Empty;
	public UnityEngine.UI.Image ItemSprite;
	public UnityEngine.UI.Image BtnSprite;
	public UnityEngine.UI.Text[] ItemInfo = new UnityEngine.UI.Text[2];
	/// <summary>
	/// Badges for bonus10, bonus20 and bonus30, in that order. All of them stay hidden for any
	/// other bonus value.
	/// </summary>
	public UnityEngine.GameObject[] PlusObj = new UnityEngine.GameObject[3];

	public int ItemBuyResultType;
	public int ChageGamePoint;

    public GameObject ParentObj;

	#region etcMethod
	
	/// <summary>
	/// 강화 항목 기본 셋팅
	/// </summary>
	public void ItemSet(int count, string type, string sprite, string name, string price, string gamepoint, string bonus)
	{
		Count = count;
		ItemType = type;
		
		Sprite[] spr = Resources.LoadAll<Sprite>("Canvas/OutGame/Court_s/Court_s");
		for (int i = 0; i < spr.Length; i++)
		{
			if(spr[i].name == sprite)
			{
				ItemSprite.sprite = spr[i];
				break;
			}
		}
		
		// Table text uses "_" for a comma and a literal backslash-n for a line break, so "1_000"
		// shows as "1,000".
		ItemInfo[0].text = name.Replace("_", ",").Replace("\\n" , "\n");
		ItemInfo[1].text = price.Replace("_", ",").Replace("\\n" , "\n");
		
		PlusObj[0].SetActive(false);
		PlusObj[1].SetActive(false);
		PlusObj[2].SetActive(false);
		
		switch(bonus)
		{
		case "bonus10":
			PlusObj[0].SetActive(true);
			break;
		case "bonus20":
			PlusObj[1].SetActive(true);
			break;
		case "bonus30":
			PlusObj[2].SetActive(true);
			break;
		}
		
		// int.Parse throws if rw_value is not a plain integer; by then the visible fields are
		// already set.
		ChageGamePoint = int.Parse(gamepoint);
	}
	#endregion

	/// <summary>
	/// 재화 버튼 눌렀을 경우 팝업
	/// </summary>
	public void ClickPrice()
	{
		SoundManager.Audio.SoundPlay((int)SoundManager.AudioType.SE_ONESHOT, "sfx_pop");
		string stInfo = string.Format(GameFlow.GetStringTex("msgBuy"), ItemInfo[0].text);
		string stBtn1 = GameFlow.GetStringTex("btnOk");
		string stBtn2 = GameFlow.GetStringTex("btnCancel");
		
		if(GameFlow.Flow.canvas_Popup == null)
		{
			GameObject PopupObj = GameObject.Find("Canvas").GetComponent<CanvasBase>().canvas_Popup.gameObject;
			PopupObj.transform.localScale = new Vector3(2f,2f,1);
			PopupObj.name = PopupObj.name.Replace("(Clone)", string.Empty);
			GameFlow.Flow.canvas_Popup = PopupObj.GetComponent<Canvas_Popup>();
		}
		
		GameFlow.Flow.canvas_Popup.gameObject.SetActive(true);
		GameFlow.Flow.canvas_Popup.SetPopup(1,0,stBtn1,stInfo,stBtn2,stInfo,string.Empty);
		// Only the second button is rewired. Its old listeners are removed first so that handlers
		// left by earlier offers don't trigger a purchase as well.
		GameFlow.Flow.canvas_Popup.BtnMessage[1].GetComponent<Button>().onClick.RemoveAllListeners();
		GameFlow.Flow.canvas_Popup.BtnMessage[1].GetComponent<Button>().onClick.AddListener(()=> ItemBuy());
	} 

	public void PointBuy()
	{
	}

	private void ItemBuy()
	{
		SoundManager.Audio.SoundPlay((int)SoundManager.AudioType.SE_ONESHOT, "sfx_pop");
		GameFlow.Flow.canvas_Popup.gameObject.SetActive(false);
		GameFlow.Flow.canvas_Login.canvas_Court.GetComponent<InAppPurchaser>().BuyProductID(CsvLoading.Csv.CourtData[Count]["product_id"].ToString());
		GameFlow.Flow.ShopItemCount = Count;
	}
}
