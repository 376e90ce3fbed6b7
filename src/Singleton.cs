/*
 * Gives each component type T one shared instance. On first access it uses an existing T found in
 * the scene, or else creates one on a new GameObject.
 */
using UnityEngine;

/// <summary>
///游戏物体挂载单例脚本实现单例模式
/// </summary>
/// <typeparam name="T"></typeparam>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour //设定该类为所有继承该类的子类的父类
{

	private static T instance = null;

    //设定一个静态方法获取实例对象
    public static T Instance {
		get {

            if (instance == null)
            {
                instance = (T)FindObjectOfType(typeof(T));
            }

            if (instance == null)
            {
                GameObject obj = new GameObject(typeof(T).ToString());
                instance = obj.AddComponent<T>();
            }
            // In the editor outside play mode, the found or created instance is destroyed and null
            // is returned.
            if (Application.isEditor && !(Application.isPlaying))
            {
                Destroy(instance);
                instance = null;
            }
            
            return instance;
		}
	}
    /// <summary>
    /// Lets a subclass destroy its instance, so the next access finds or creates a new one.
    /// </summary>
    protected void RemoveInstance()
    {
        Destroy(instance);
        instance = null;
    }
    public static bool exists
    {
        get { return (instance != null); }
        set { }
    }
}
