using UnityEngine;

public class UI_ContactUs : MonoBehaviour 
{
	/// <summary>
	/// Cached in Start. SendEmail and SendQQ call Java methods on it, so they rely on Start having
	/// run first.
	/// </summary>
	AndroidJavaObject ajc;               //ajc 这里表示的是UnityPlayerActivity的实例
	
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
	/// 通过 E-mail 邮箱信箱联系
	/// </summary>
		public void SendEmail()
		{
			ajc.Call("SendEmail", new string[] { "contact@studio.example" });   //这里是调用 Androd中带String[] 类型的方法
			// Every exit from this dialog sets timeScale back to 1.
			Time.timeScale = 1;
		}
	
	public void Back()
	{
		Time.timeScale = 1;
	}
	
	/// <summary>                                                       
	/// 通过叩叩联系
	/// </summary>
	public void SendQQ()
	{
		ajc.Call("SendQQMsg", new string[] { "100000000" });   
		Time.timeScale = 1;
	}
}
