/*
 * Keeps one static map from message name to a multicast delegate. AddMsgListener and
 * RemoveMsgListener edit that map, and DispatchMessage runs the handlers stored under a name in
 * the order they were added. All callers share the map, and it exists apart from any instance of
 * the component.
 */
using UnityEngine;
using System.Collections.Generic;

public class MessageCenter : MonoBehaviour {

    // 消息类型
    public delegate void DelMessageDelivery(MessageEntity msgEntity);
    /// <summary>
    /// Static, so handlers stay registered across scene loads until they are removed or the map is
    /// cleared.
    /// </summary>
    private static Dictionary<string, DelMessageDelivery> _dicMessage = new Dictionary<string, DelMessageDelivery>();

    /// <summary>
    /// 添加消息监听
    /// </summary>
    /// <param name="messageType">消息名</param>
    /// <param name="handler">处理方式</param>
    public static void AddMsgListener(string messageType, DelMessageDelivery handler) {

        if (!_dicMessage.ContainsKey(messageType))
        {
            // The null entry gives the += below a key to combine onto. Adding the same handler
            // twice makes it run twice.
            _dicMessage.Add(messageType, null);
        }
        _dicMessage[messageType] += handler; 
    }


    /// <summary>
    /// 移除消息监听
    /// </summary>
    /// <param name="messageType">消息名</param>
    /// <param name="handler">处理方式</param>
    public static void RemoveMsgListener(string messageType, DelMessageDelivery handler)
    {
        if (_dicMessage.ContainsKey(messageType))
        {
            // Removing the last handler leaves the key mapped to null, which dispatch skips.
            _dicMessage[messageType] -= handler;
        }

    }
    /// <summary>
    /// 清理消息监听
    /// </summary>
    public static void ClearMsgListener() {
        if (_dicMessage != null) _dicMessage.Clear();
    }
    /// <summary>
    /// 消息派发
    /// </summary>
    /// <param name="messageType">消息名</param>
    /// <param name="msgEntity">消息的数据实体</param>
    public static void DispatchMessage(string messageType, MessageEntity msgEntity) {
        if (string.IsNullOrEmpty(messageType))
            return;

        DelMessageDelivery del;
        if (_dicMessage.TryGetValue(messageType,out del))
        {
            // Handlers run synchronously, and an exception in one stops the rest.
            if (del != null)  del(msgEntity);
        }
    }
}
