/*
 * Lazily builds one plain, non-component T through its parameterless constructor and shares it
 * through Instance.
 */
using UnityEngine;

public class SingletonNormal<T> where T : class, new() // new() 限定泛型可实例化
{
    private static readonly object locker = new object();
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                lock (locker)
                {
                    // Checked again inside the lock, so two threads racing past the first check
                    // still create only one T.
                    if (_instance == null)
                    {
                        _instance = new T();
                    }
                }
                return _instance;
            }
            else return _instance;
        }
    }
}
