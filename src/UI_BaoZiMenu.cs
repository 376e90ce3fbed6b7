/*
 * Drives the order selection menu. Awake builds the cooking info list so that Start can tint the
 * three order buttons by lock state, and a click on an unlocked order opens the kitchen scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UI_BaoZiMenu : MonoBehaviour {

	public GameObject GoOrder1;
	public GameObject GoOrder2;
	public GameObject GoOrder3;
	public GameObject GoLabel;
	public AudioClip ClipEffect1;
	public AudioClip ClipEffect3;

	public Color ColorLock;
	public Color ColorNormal;

	void Awake(){
		GameData2.InitBaoZiCookingInfoList();
	}

	void Start () {
		InitBaoZiMenu();
	}
	
	public void OnClick(GameObject go)
    {
		// The id is the text after the first underscore, so a button named Order_2 selects order
		// 2. A name with no underscore or no number there throws.
		int nId = int.Parse(go.name.Split('_')[1]);       
		if (!GameData2.CheckLock(nId))
		 {           
		  	GameData2.CurrentOrderID = nId;
			SceneManager.LoadScene("BaoZiKitchen");
			
			if (ClipEffect3 != null)
			{
				SoundManager.instance.PlaySingle(ClipEffect3);
			}         
		} else
		{
			// A locked order only plays ClipEffect1.
			if (ClipEffect1 != null)
			{
				SoundManager.instance.PlaySingle(ClipEffect1);
			}
       }
   }
	
	public void InitBaoZiMenu()
	{
		GoLabel.GetComponent<Text>().text = GameData2.GetCoins().ToString();        
		// Only entries with OrderID 1, 2 or 3 change a button, and any other entry is ignored.
		foreach (BaseData.CookingInfo c in GameData2.CookingInfoList)
		{
			if (c.OrderID == 1)
			{
				if (c.IsLock)
				{
					GoOrder1.GetComponent<Image>().color = ColorLock;
				} else
				{
					GoOrder1.GetComponent<Image>().color = ColorNormal;
				}
				continue;
			}
			if (c.OrderID == 2)
			{
				if (c.IsLock)
				{
					GoOrder2.GetComponent<Image>().color = ColorLock;
				} else
				{
					GoOrder2.GetComponent<Image>().color = ColorNormal;
				}
				continue;
			}
			
			if (c.OrderID == 3)
			{
				if (c.IsLock)
				{
					GoOrder3.GetComponent<Image>().color = ColorLock;
				} else
				{
					GoOrder3.GetComponent<Image>().color = ColorNormal;
				}
			}
		}
	}
	
	// Update is called once per frame
	private void Update()
	{
	}
}
