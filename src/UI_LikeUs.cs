using UnityEngine;

public class UI_LikeUs : MonoBehaviour 
{
	AndroidJavaObject ajc;
	// Use this for initialization
	void Start ()
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");      
		ajc = jc.GetStatic<AndroidJavaObject>("currentActivity");
	}
	
	/// <summary>
	/// 给点好评
	/// </summary>
	public void LikeUs()
	{
		// RateMe receives a one-element array holding an empty string. Both choices restore
		// timeScale to 1.
		ajc.Call("RateMe", new string[] { "" });
		Time.timeScale = 1;
	}

	/// <summary>
	/// 拒绝给予好评
	/// </summary>
	public void DontLikeUs()
	{
		Time.timeScale = 1;
	}
	
	void Update () 
	{
	}
}
