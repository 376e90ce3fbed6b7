/*
 * Gives the Canvas on this GameObject a worldCamera when it has none, choosing a camera on the
 * Ignore Raycast layer. Awake, Start and then every Update search again while worldCamera is still
 * null, so a matching camera that appears later is still picked up.
 */
using UnityEngine;

/// <summary>
/// 查找焦點在背景Camera的腳本功能，添加在Canvas下
/// </summary>
public class UIPT_PRO_BGFindCanvas : MonoBehaviour {

    private Canvas m_Canvas = null;

	// Use this for initialization
    private void Awake()
    {
        if (m_Canvas == null) m_Canvas = this.gameObject.GetComponent<Canvas>();
        if (m_Canvas != null)
        {
            if (m_Canvas.worldCamera == null)
            {
                FindCamera();
            }
        }
    }

	void Start ()
    {
        if (m_Canvas == null) m_Canvas = this.gameObject.GetComponent<Canvas>();
        if (m_Canvas != null)
        {
            if (m_Canvas.worldCamera == null)
            {
                FindCamera();
            }
        }

    }
	
	// Update is called once per frame
	void Update () {

        // Update relies on the Canvas fetched in Awake or Start.
        if (m_Canvas != null)
        {
            if (m_Canvas.worldCamera == null)
            {
                FindCamera();
            }
        }

	}

    /// <summary>
    /// 查找背景相機
    /// </summary>
    private void FindCamera()
    {
        Camera[] allCams = GameObject.FindObjectsOfType<Camera>();
        foreach (Camera c in allCams)
        {
            // Every camera is checked, so with several matches the last one in the returned array
            // is used.
            if (c.gameObject.layer == LayerMask.NameToLayer("Ignore Raycast"))
            {
                m_Canvas.worldCamera = c;
            }
        }
    }
}
