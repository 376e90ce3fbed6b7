/*
 * Runs a callback after a delay by starting a coroutine on the shared SingletonMono instance,
 * which persists across scene loads.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

/// <summary>
/// 等待指定时间再执行自定义代码工具类
/// </summary>
public class WaitToDoSomething : SingletonMono<WaitToDoSomething>
{
    /// <summary>
    /// 等待指定时间再执行自定义代码
    /// </summary>
    /// <param name="time"></param>
    public void WaitForTimeToDo(float time,Action del)
    {
        StartCoroutine(WaitForTime(time,del));
    }

    IEnumerator WaitForTime(float time,Action del)
    {
        Debug.Log("等待"+ time + "秒");
        // Uses scaled time, so a timeScale of zero postpones the callback.
        yield return new WaitForSeconds(time);
        if (del != null)
        {
            del();
        }
    }
}
