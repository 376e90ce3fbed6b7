using UnityEngine;

/// <summary>
/// One demonstration animation; its events call PlaySound and then SelfDestroy.
/// </summary>
public class TestA52Demonstrate : MonoBehaviour
{
    #region variable
    public AudioClip ClipKacha;
    #endregion

    #region lifecycle of unity

    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// 动画播放音效的时候
    /// </summary>
    public void PlaySound()
    {
    }

    /// <summary>
    /// 动画结束时会被调用
    /// </summary>
    public void SelfDestroy()
    {
        // Removing the whole object at the animation's end keeps finished demonstrations from
        // stacking on screen.
        Destroy(this.gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    #endregion
}
