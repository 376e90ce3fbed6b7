/*
 * Singleton that loads the SpreadUINode list on first access from the JSON folder chosen by
 * CurrentConfig and caches it; UIMoreGameItemMgr and UIMoreGamePanelMgr both read the same list
 * through it.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class UIMoreGameConfig : Singleton<UIMoreGameConfig>
{
    public Config CurrentConfig = Config.Oppo;
    private string _configPath;

    private List<SpreadUINode> _spreadUIList;
    public List<SpreadUINode> SpreadUIList
    {
        get
        {
            // CurrentConfig is read only on this first access; changing it afterwards has no
            // effect because the cached list is returned.
            if (_spreadUIList == null)
            {
                switch (CurrentConfig)
                {
                    case Config.Oppo:
                        _configPath = "Config/Oppo/SpreadUIConfig";
                        break;
                    case Config.Vivo:
                        _configPath = "Config/Vivo/SpreadUIConfig";
                        break;
                    case Config.XiaoMi:
                        _configPath = "Config/XiaoMi/SpreadUIConfig";
                        break;
                    // Reached only by a value cast outside the three named members, which falls
                    // back to the Oppo folder.
                    default:
                        _configPath = "Config/Oppo/SpreadUIConfig";
                        break;
                }
                _spreadUIList = new List<SpreadUINode>();
                SpreadUIData mData = ConfigManagerByJson.AnalysisJson<SpreadUIData>(_configPath);
                // The empty list made above is replaced by the parsed one.
                _spreadUIList = mData.SpreadUIList;
            }
            return _spreadUIList;
        }
    }

    public enum Config
    {
        Oppo,
        Vivo,
        XiaoMi
    }
}
