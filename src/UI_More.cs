using UnityEngine;

//更多游戏
public class UI_More : MonoBehaviour 
{
	AndroidJavaObject ajc;
	// Use this for initialization
	void Start () 
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");      
		ajc = jc.GetStatic<AndroidJavaObject>("currentActivity");
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	/// <summary>
	/// 前往商店，查看另一款游戏
	/// </summary>
	public void GoToApp( string packageName )
	{
		// packageName goes as the second array element, after an empty first one. timeScale is
		// then restored to 1.
		ajc.Call("RateUs", new string[] { "", packageName });   
		Time.timeScale = 1;
	}

	public void Back()
	{
		Time.timeScale = 1;
	}
}
