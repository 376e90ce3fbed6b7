/*
 * Runs a three-tab shop screen plus a JSON config helper. Coin, potion and answer counts are read
 * from GameData2 into labels. Each tab button sets m_CurrentTab and calls SwitchTab, which shows
 * that tab's panel. Purchases trade coins for potions or answers and then refresh the labels. The
 * scrollbar moves only the active tab's content. ConfigManagerByJson loads a Resources TextAsset
 * into a [Serializable] type such as SpreadUIData.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class UIPT_PRO_Demo10_Shop : MonoBehaviour
{
	public Image m_ImageButtonItems  = null;
	public Image m_ImageButtonGold   = null;
	public Image m_ImageButtonGems   = null;

	public Text m_TextButtonItems   = null;
	public Text m_TextButtonGold    = null;
	public Text m_TextButtonGems    = null;

	public Text m_TextGold   = null;
	public Text m_TextPotion = null;
	public Text m_TextAnswer = null;

	public GameObject m_PanelItems   = null;
	public GameObject m_PanelGold    = null;
	public GameObject m_PanelGems    = null;
	public Image      m_PanelContentItems = null;
	public Image      m_PanelContentGold  = null;
	public Image      m_PanelContentGems  = null;

	public Scrollbar m_Scrollbar = null;

	/// <summary>
	/// Selected tab: 0 items, 1 gold, 2 gems. SwitchTab and Scrollbar_ValueChanged do nothing for
	/// any other value.
	/// </summary>
	private int m_CurrentTab = 0;
	void Awake ()
	{
		// The shared GUIAnimSystem is configured only while this component is enabled. A disabled
		// shop leaves the global speed and auto-animation flag unchanged.
		if(enabled)
		{
			GUIAnimSystem.Instance.m_GUISpeed = 4.0f;
			GUIAnimSystem.Instance.m_AutoAnimation = false;
		}

		// On iOS and Android players, the resolution comes from the scene name. Names containing
		// Landscape get 960x600 and all others 540x960, both with fullscreen off.
		if (!Application.isEditor) 
		{
			if(Application.platform == RuntimePlatform.IPhonePlayer || 
			   Application.platform == RuntimePlatform.Android)
			{
				string scene = SceneManager.GetActiveScene().name;

				if(scene.Contains("Landscape"))
					Screen.SetResolution (960, 600, false);
				else
					Screen.SetResolution (540, 960, false);
			}
		}
	}

	void Start () 
	{
		// Labels and the tab are set before MoveIn, so the screen animates in already showing
		// current values and the items tab.
		InitText2 ();
		SwitchTab ();

		GUIAnimSystem.Instance.MoveIn (this.transform, true);
	}

	private void InitText2()
	{
		int gold = GameData2.GetCoins ();

		// "{0:n0}" adds group separators and no decimals; for example, 12345 shows as 12,345 under
		// an English culture.
		m_TextGold.  text = string.Format("{0:n0}", gold);

		m_TextPotion.text = GameData2.GetPotionNumber().ToString();

		m_TextAnswer.text = GameData2.GetAnswerNumber().ToString();
	}
	
	void Update () 
	{
	
	}

	public void Button_Home()
	{
		UIPT_PRO_SoundController.Instance.Play_SoundBack ();

		GUIAnimSystem.Instance.MoveOut (this.transform, true);

		// GUIAnimSystem is asked to keep this screen's particles across the load. LoadLevel then
		// receives the level-select scene name and 1.5.
		GUIAnimSystem.Instance.DontDestroyParticleWhenLoadNewScene (this.transform, true);  
		string scene =  SceneManager.GetActiveScene().name;

		string orientation = "Portrait";

		if(scene.Contains("Landscape"))
			orientation = "Landscape";  

		GUIAnimSystem.Instance.LoadLevel ("IQTest Level Select", 1.5f);
	}

	public void Button_Items()
	{
		UIPT_PRO_SoundController.Instance.Play_SoundClick ();

		m_CurrentTab = 0;
		SwitchTab ();
	}

	public void Button_Gold()
	{
		UIPT_PRO_SoundController.Instance.Play_SoundClick ();

		m_CurrentTab = 1;
		SwitchTab ();
	}

	public void Button_Gems()
	{
		UIPT_PRO_SoundController.Instance.Play_SoundClick ();

		m_CurrentTab = 2;
		SwitchTab ();
	}
		
	public void Button_PlaySoundClick()
	{
		UIPT_PRO_SoundController.Instance.Play_SoundClick ();
	}

	public void Button_BuyTimePotion( GameObject GoButton )
	{
		int myGold = GameData2.GetCoins ();
		// The price is 10 coins, so exactly 10 is enough and leaves 0. Below that, only the
		// disable sound plays and no data changes.
		if(myGold<10)
		{
			UIPT_PRO_SoundController.Instance.Play_SoundDisable ();
			return;
		}

		int newGold = myGold - 10;
		GameData2.SetPotionNumber( GameData2.GetPotionNumber()+1 );
		GameData2.SetCoins(newGold);

		UIPT_PRO_SoundController.Instance.Play_SoundClick ();

		// GoButton shows for one second. A second purchase within that second starts another
		// coroutine, and the first to finish hides the button.
		GoButton.SetActive (true);
		StartCoroutine (Start_EnableAfterOneSecond(GoButton));

		InitText2 ();
	}

	public void Button_BuyAnswer( GameObject GoButton )
	{
		int myGold = GameData2.GetCoins ();
		// Same flow as the potion purchase at 20 coins: 20 leaves 0, while 19 only plays the
		// disable sound.
		if(myGold<20)
		{
			UIPT_PRO_SoundController.Instance.Play_SoundDisable ();
			return;
		}

		int newGold = myGold - 20;
		GameData2.SetAnswerNumber( GameData2.GetAnswerNumber()+1 );
		GameData2.SetCoins(newGold);

		UIPT_PRO_SoundController.Instance.Play_SoundClick ();

		GoButton.SetActive (true);
		StartCoroutine (Start_EnableAfterOneSecond(GoButton));

		InitText2 ();
	}

	/// <summary>
	/// WaitForSeconds uses scaled time, so with Time.timeScale at 0 the object stays visible until
	/// time resumes.
	/// </summary>
	IEnumerator Start_EnableAfterOneSecond( GameObject go )
	{
		yield return new WaitForSeconds (1f);

		go.SetActive (false);
	}

	/// <summary>
	/// Maps the scrollbar value (0 to 1) to the active content's anchored y as range × value. The
	/// range is 1150 for the items tab in a Landscape scene and 580 otherwise. For example, value
	/// 0.5 gives y 575 on landscape items and 290 on any other tab.
	/// </summary>
	public void Scrollbar_ValueChanged()
	{
		string scene =  SceneManager.GetActiveScene().name;
		if (scene.Contains ("Landscape")) 
		{
			if (m_CurrentTab == 0) 
			{
				RectTransform rectTran = m_PanelContentItems.transform.GetComponent<RectTransform>();
				// Content without a RectTransform stays where it is. The Vector3's z is dropped
				// when it converts to the Vector2 anchoredPosition.
				if(rectTran!=null)
			   		rectTran.anchoredPosition = new Vector3(0,1150 * m_Scrollbar.value,0) ; 
			} 
			else if (m_CurrentTab == 1) 
			{
				RectTransform rectTran = m_PanelContentGold.transform.GetComponent<RectTransform>();
				if(rectTran!=null)
			   		rectTran.anchoredPosition = new Vector3(0,580 * m_Scrollbar.value,0) ; 
			} 
			else if (m_CurrentTab == 2) {
				RectTransform rectTran = m_PanelContentGems.transform.GetComponent<RectTransform>();
				if(rectTran!=null)
			   		rectTran.anchoredPosition = new Vector3(0,580 * m_Scrollbar.value,0) ; 
			} 
		} 
		else 
		{
			if (m_CurrentTab == 0) 
			{
				RectTransform rectTran = m_PanelContentItems.transform.GetComponent<RectTransform>();
				if(rectTran!=null)
			   		rectTran.anchoredPosition = new Vector3(0,580 * m_Scrollbar.value,0) ; 
			} 
			else if (m_CurrentTab == 1) 
			{
				RectTransform rectTran = m_PanelContentGold.transform.GetComponent<RectTransform>();
				if(rectTran!=null)
			   		rectTran.anchoredPosition = new Vector3(0,580 * m_Scrollbar.value,0) ;
			} 
			else if (m_CurrentTab == 2) 
			{
				RectTransform rectTran = m_PanelContentGems.transform.GetComponent<RectTransform>();
				if(rectTran!=null)
			   		rectTran.anchoredPosition = new Vector3(0,580 * m_Scrollbar.value,0) ; 
			} 
		}
	}

	private void SwitchTab()
	{
		// Each branch paints the chosen tab's image and text white and the others grey (image 0.5,
		// text 0.78). It then shows the scrollbar reset to 0, activates only the matching panel
		// and plays only its particles.
		if (m_CurrentTab == 0) { //Items
			//UI color
			m_ImageButtonItems.color = new Color (1, 1, 1, 1);
			m_TextButtonItems.color = new Color (1, 1, 1, 1);

			m_ImageButtonGold.color = new Color (0.5f, 0.5f, 0.5f, 1);
			m_TextButtonGold.color = new Color (0.78f, 0.78f, 0.78f, 1);

			m_ImageButtonGems.color = new Color (0.5f, 0.5f, 0.5f, 1);
			m_TextButtonGems.color = new Color (0.78f, 0.78f, 0.78f, 1);

			m_Scrollbar.gameObject.SetActive (true);
			m_Scrollbar.value = 0;

			m_PanelItems.SetActive (true);
			m_PanelGold.SetActive (false);
			m_PanelGems.SetActive (false);

			GUIAnimSystem.Instance.PlayParticle (m_PanelItems.transform);
			GUIAnimSystem.Instance.StopParticle (m_PanelGold.transform); 
			GUIAnimSystem.Instance.StopParticle (m_PanelGems.transform); 
		} else if (m_CurrentTab == 1) { //Gold
			//UI color
			m_ImageButtonItems.color = new Color (0.5f, 0.5f, 0.5f, 1);
			m_TextButtonItems.color = new Color (0.78f, 0.78f, 0.78f, 1);

			m_ImageButtonGold.color = new Color (1,1,1, 1);
			m_TextButtonGold.color = new Color (1,1,1, 1);

			m_ImageButtonGems.color = new Color (0.5f, 0.5f, 0.5f, 1);
			m_TextButtonGems.color = new Color (0.78f, 0.78f, 0.78f, 1);

			m_Scrollbar.gameObject.SetActive (true);
			m_Scrollbar.value = 0;

			m_PanelItems.SetActive (false);
			m_PanelGold.SetActive (true);
			m_PanelGems.SetActive (false);

			GUIAnimSystem.Instance.StopParticle (m_PanelItems.transform); 
			GUIAnimSystem.Instance.PlayParticle (m_PanelGold.transform);
			GUIAnimSystem.Instance.StopParticle (m_PanelGems.transform); 
		} else if (m_CurrentTab == 2) { //Gems
			//UI color
			m_ImageButtonItems.color = new Color (0.5f, 0.5f, 0.5f, 1);
			m_TextButtonItems.color = new Color (0.78f, 0.78f, 0.78f, 1);

			m_ImageButtonGold.color = new Color (0.5f, 0.5f, 0.5f, 1);
			m_TextButtonGold.color = new Color (0.78f, 0.78f, 0.78f, 1);

			m_ImageButtonGems.color = new Color (1, 1, 1, 1);
			m_TextButtonGems.color = new Color (1, 1, 1, 1);

			m_Scrollbar.gameObject.SetActive (true);
			m_Scrollbar.value = 0;

			m_PanelItems.SetActive (false);
			m_PanelGold.SetActive (false);
			m_PanelGems.SetActive (true);

			GUIAnimSystem.Instance.StopParticle (m_PanelItems.transform); 
			GUIAnimSystem.Instance.StopParticle (m_PanelGold.transform); 
			GUIAnimSystem.Instance.PlayParticle (m_PanelGems.transform);
		}
	}
}

public static class ConfigManagerByJson  
{
	/// <summary>
	/// jsonPath is a Resources path without an extension. Null or empty logs a warning and returns
	/// null without loading anything.
	/// </summary>
	public static T AnalysisJson<T>(string jsonPath) where T:class
	{
		if (string.IsNullOrEmpty(jsonPath))
		{
			Debug.LogWarning("jsonPath IsNullOrEmpty");
			return null;
		}
		T result = null;
		// Any load or parse failure becomes a new Exception with only the fixed message. This
		// includes a missing asset, where Resources.Load returns null and content.text then
		// throws.
		try
		{
			TextAsset content = Resources.Load<TextAsset>(jsonPath);
			// JsonUtility fills public fields of a [Serializable] type, so T's field names must
			// match the JSON keys.
			result = JsonUtility.FromJson<T>(content.text);

		}
		catch
		{
			throw new Exception("JSon解析出错！ConfigManagerByJson/AnalysisJson");
		}
		return result;
	}
}

public class JsonAnalysis 
{
}

/// <summary>
/// Expected JSON shape: a root object whose SpreadUIList array holds objects with Name, GlobalName,
/// Packname and Sprite strings.
/// </summary>
[Serializable]
public class SpreadUIData  
{
	public List<SpreadUINode> SpreadUIList=null;
}

[Serializable]
public class SpreadUINode
{
	public string Name;
	public string GlobalName;
	public string Packname;
	public string Sprite;
}
