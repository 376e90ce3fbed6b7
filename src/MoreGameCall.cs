/*
 * Waits the inspector-set seconds (default 1) after Start, then sends the ShowMoreGameItem message
 * with a null payload through MessageCenter.
 */
using UnityEngine;
using System.Collections;

public class MoreGameCall : MonoBehaviour 
{
	public float seconds= 1.0f;
	public MoreGameCall()
	{
	}
	// Use this for initialization
	void Start () 
	{
		StartCoroutine(DelayCallBack1(this.seconds));
	}

	IEnumerator DelayCallBack1(float time)
	{
		yield return new WaitForSeconds(time);
		MessageCenter.DispatchMessage("ShowMoreGameItem",null);                                     //这样就可以显示出更多游戏按钮了。
	}
}
