// Stand-in for the "UI Pack" kit's sound controller (UIPT_PRO_SoundController) - not the real
// library. Written from how src/ calls it: UIPT_PRO_SoundController.Instance.Play_Sound...().
// Plays nothing: every method is a no-op. Instance is a plain object made on first use.
public class UIPT_PRO_SoundController
{
    private static UIPT_PRO_SoundController _instance;

    public static UIPT_PRO_SoundController Instance
    {
        get
        {
            if (_instance == null) _instance = new UIPT_PRO_SoundController();
            return _instance;
        }
    }

    /// <summary>Button click sound. No-op.</summary>
    public void Play_SoundClick()
    {
    }

    /// <summary>Back button sound. No-op.</summary>
    public void Play_SoundBack()
    {
    }

    /// <summary>Sound for pressing something disabled. No-op.</summary>
    public void Play_SoundDisable()
    {
    }
}
