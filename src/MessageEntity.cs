/*
 * Carries a key plus optional arguments; with none given, Value stays null.
 */
using UnityEngine;

public class MessageEntity
{
    public string Key;
    public object[] Value;
    public MessageEntity(string key = null, params object[] obj) 
    {
        Key = key;
        if (obj.Length > 0)
        {
            Value = obj;
        }
    }
}
