// Stand-in for the "UI Pack" kit's panel base class (UIPT_PRO_Demo_GUIPanel) and its settings
// panel (UIPT_PRO_Demo_Settings) - not the real library. Written from how src/ uses them:
// src/UIPT_PRO_Demo_Pause.cs derives from UIPT_PRO_Demo_GUIPanel and calls Show()/Hide() (on
// itself, through GetComponent<UIPT_PRO_Demo_GUIPanel>()), and calls m_Settings.Show() on a
// UIPT_PRO_Demo_Settings field.
// Show/Hide really show/hide the panel: they turn its GameObject on/off, at once (no animation).
// The base defines no Awake/Start/Update, so the subclass's own private ones are the ones run.
using UnityEngine;

public class UIPT_PRO_Demo_GUIPanel : MonoBehaviour
{
    /// <summary>Shows the panel: activates its GameObject.</summary>
    public virtual void Show()
    {
        gameObject.SetActive(true);
    }

    /// <summary>Hides the panel: deactivates its GameObject.</summary>
    public virtual void Hide()
    {
        gameObject.SetActive(false);
    }
}

/// <summary>Settings panel; Show() activates it, as for any panel.</summary>
public class UIPT_PRO_Demo_Settings : UIPT_PRO_Demo_GUIPanel
{
}
