// Stand-in for the game's ad service component (UI_ShowAd, from the ad SDK glue the scripts were
// built with) - not the real library. Written from how src/ calls it, always through
// Singleton<UI_ShowAd>.Instance (src/Singleton.cs, which needs a MonoBehaviour):
//   Singleton<UI_ShowAd>.Instance.HideNative();
//   Singleton<UI_ShowAd>.Instance.LoadNShow(false);
// Shows no ad: both methods do nothing.
using UnityEngine;

public class UI_ShowAd : MonoBehaviour
{
    /// <summary>Would hide the native ad. No-op.</summary>
    public void HideNative()
    {
    }

    /// <summary>Would load an ad and show it. No-op.</summary>
    public void LoadNShow(bool flag)
    {
    }
}
