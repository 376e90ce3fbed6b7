/*
 * Runs a pause panel: ShowMe freezes game time by setting the time scale to zero and shows the
 * panel, and HideMe restores normal time and hides it. Each button handler plays a click sound,
 * then resumes, opens settings, or unpauses and loads the level-select scene. Awake sets up the
 * shared GUI animation system and, in standalone Windows or macOS builds, sizes the window by
 * scene orientation.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class UIPT_PRO_Demo_Pause : UIPT_PRO_Demo_GUIPanel
{

    /// <summary>
    /// Settings panel opened by Button_Settings; it is used without a null check.
    /// </summary>
    public UIPT_PRO_Demo_Settings m_Settings = null;

    // ============================================================================================================    
    private void Awake()
    {
        // Only an enabled component changes the shared GUIAnimSystem settings, turning automatic
        // animation off at speed 4.
        if (enabled)
        {
            GUIAnimSystem.Instance.m_GUISpeed = 4.0f;
            GUIAnimSystem.Instance.m_AutoAnimation = false;
        }

        
        if (!Application.isEditor)        
        {
            // For example, a scene whose name contains Landscape gets a 960x600 window and any
            // other scene gets 540x960, both windowed.
            if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.OSXPlayer)
            {
                string nameScene = SceneManager.GetActiveScene().name;

                if (nameScene.Contains("Landscape"))
                    Screen.SetResolution(960, 600, false);
                else
                    Screen.SetResolution(540, 960, false);   
            }
        }
    }

    // ============================================================================================================
    // Use this for initialization
    private void Start()
    {

    }

    // ============================================================================================================
    // Update is called once per frame
    private void Update()
    {

    }

    // ============================================================================================================
    public void Button_Resume()
    {
        UIPT_PRO_SoundController.Instance.Play_SoundClick();
        // Going through HideMe restores the time scale that ShowMe set to zero.
        HideMe();
    }


    // ============================================================================================================
    public void Button_Settings()
    {
        UIPT_PRO_SoundController.Instance.Play_SoundClick();
        // The pause panel is not hidden here, so time stays frozen while settings are open.
        m_Settings.Show();
    }


    // ============================================================================================================
    public void Button_Levels()
    {
        UIPT_PRO_SoundController.Instance.Play_SoundClick();
        // Time is unpaused here because this path never calls HideMe.
        Time.timeScale = 1.0f;

        GUIAnimSystem.Instance.MoveOut(transform, true);
        GUIAnimSystem.Instance.DontDestroyParticleWhenLoadNewScene(transform, true);

        string nameScene = SceneManager.GetActiveScene().name;

        string orientation = "Portrait";
        if (nameScene.Contains("Landscape"))
            orientation = "Landscape";

        GUIAnimSystem.Instance.LoadLevel("IQTest Level Select", 1.0f);
    }

    // ============================================================================================================
    public void ShowMe()
    {
        Time.timeScale = 0.0f;
        gameObject.GetComponent<UIPT_PRO_Demo_GUIPanel>().Show();
    }

    // ============================================================================================================
    public void HideMe()
    {
        Time.timeScale = 1.0f;
        gameObject.GetComponent<UIPT_PRO_Demo_GUIPanel>().Hide();
    }
}
