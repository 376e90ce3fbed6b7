/*
 * Creates one T on a fresh GameObject at first access and keeps it across scene loads.
 */
using UnityEngine;

public class SingletonMono<T> : MonoBehaviour
    where T : MonoBehaviour        //限定泛型必须是一个继承自Monobehaviour的类
{
    //单例对象
    private static T _instance;

    //提供获取和设置单例对象的属性
    public static T Instance
    {
        get
        {
            // Unlike Singleton, this does not look for a T already in the scene.
            if (_instance == null)
            {
                //实例化游戏物体，将脚本挂载上去，并设置为单例对象返回
                GameObject obj = new GameObject(typeof(T).Name);
                DontDestroyOnLoad(obj);

                _instance = obj.AddComponent<T>();
            }
            return _instance;
        }
    }
}
