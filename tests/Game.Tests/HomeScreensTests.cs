using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>The home screens: panels, sound settings, language, coin unlocks, more games, loading and entries.</summary>
public class HomeScreensTests : GameTest
{
    /// <summary>Sets a field as the scene would (private [SerializeField] ones too).</summary>
    static void Set(object o, string field, object value) =>
        o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(o, value);

    static T Make<T>(string name, Transform parent = null) where T : Component
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent);
        return go.AddComponent<T>();
    }

    /// <summary>A panel as the home scene holds it: its script on the root, a hidden Canvas below.</summary>
    static T Panel<T>(string name) where T : Component
    {
        var p = Make<T>(name);
        Make<Canvas>("Canvas", p.transform).enabled = false;
        return p;
    }

    static bool Shown(Component panel) => panel.GetComponentInChildren<Canvas>().enabled;

    static object[] LastCall(string method) => AndroidJavaObject.Calls.Last(c => c.Kind == "Call" && c.Member == method).Args;

    // ---- 3. Panels ----

    [Fact]
    public void PanelsPauseTimeAndLockTheMenuUntilTheirBackOrSave()
    {
        MainCamera();
        Sound();
        AndroidJavaObject.Calls.Clear();
        var home = Make<UI_Home>("UI_Home");
        Button info = Make<Button>("btn_Info"), setting = Make<Button>("btnSetting"), more = Make<Button>("btnMore"), like = Make<Button>("btn_Like");
        var uiInfo = Panel<UI_Info>("UI_Info");
        var uiConfig = Panel<UI_Config>("UI_Config");
        var uiMore = Panel<UI_More>("UI_More");
        var likeUs = Make<UI_LikeUs>("UI_LikeUs");
        var contact = Make<UI_ContactUs>("UI_ContactUs");
        (home.ui_Info, home.ui_Setting, home.ui_More) = (uiInfo.gameObject, uiConfig.gameObject, uiMore.gameObject);
        (home.btn_Info, home.btnSetting, home.btnMore) = (info.gameObject, setting.gameObject, more.gameObject);
        (uiInfo.btnInfo, uiInfo.btnSetting, uiInfo.btnMore) = (info.gameObject, setting.gameObject, more.gameObject);
        (uiConfig.btnInfo, uiConfig.btnSetting, uiConfig.btnMore) = (info.gameObject, setting.gameObject, more.gameObject);
        (uiConfig.toggleMusic, uiConfig.toggleEffect) = (Make<Toggle>("Music"), Make<Toggle>("Effect"));
        uiConfig.toggleMusic.isOn = uiConfig.toggleEffect.isOn = true;
        info.onClick.AddListener(home.showInfo);
        setting.onClick.AddListener(home.showConfig);
        more.onClick.AddListener(home.showMore);
        like.onClick.AddListener(home.showLikeUs);
        PlayerLoop.Frame();
        bool menuOn() => info.enabled && setting.enabled && more.enabled;

        info.Click();
        Assert.True(Time.timeScale == 0 && Shown(uiInfo) && !info.enabled && !setting.enabled && !more.enabled);
        setting.Click();   // a locked menu button does nothing
        Assert.False(Shown(uiConfig));
        uiInfo.SendEmail();
        uiInfo.RateUs();
        Assert.Equal(new object[] { "contact@mail.example" }, LastCall("SendEmail"));
        Assert.Equal(new object[] { "", "YOUR_APP_PACKAGE_ID" }, LastCall("RateUs"));
        uiInfo.Back();
        Assert.True(Time.timeScale == 1 && !Shown(uiInfo) && menuOn());

        setting.Click();
        Assert.True(Time.timeScale == 0 && Shown(uiConfig) && !menuOn());
        uiConfig.Save();
        Assert.True(Time.timeScale == 1 && !Shown(uiConfig) && menuOn());

        more.Click();
        Assert.True(Time.timeScale == 0 && Shown(uiMore) && !menuOn());
        uiMore.GoToApp("com.example.gameone");
        Assert.Equal(new object[] { "", "com.example.gameone" }, LastCall("RateUs"));
        Assert.Equal(1, Time.timeScale);

        like.Click();
        Assert.True(Time.timeScale == 0 && Shown(uiInfo));
        likeUs.LikeUs();
        Assert.Equal(new object[] { "" }, LastCall("RateMe"));
        Assert.Equal(1, Time.timeScale);
        Time.timeScale = 0;
        contact.SendQQ();
        Assert.Equal(new object[] { "100000000" }, LastCall("SendQQMsg"));
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("com.unity3d.player.UnityPlayer.currentActivity", AndroidJavaObject.Calls.Last().ClassName);
    }

    [Fact]
    public void PageButtonsSlideTheCameraAndDraggingPansIt()
    {
        var cam = MainCamera();
        var pages = Make<UI_Controller>("UI_Controller");
        Button forward = Make<Button>("btnForword"), back = Make<Button>("btnBack");
        forward.gameObject.AddComponent<Image>();
        back.gameObject.AddComponent<Image>();
        (pages.cameraPosX, pages.btnForword, pages.btnBack) = (new[] { 0f, 17.8f }, forward.gameObject, back.gameObject);
        PlayerLoop.Frame();

        forward.Click();
        PlayerLoop.Seconds(2.1f);
        Assert.Equal(17.8f, cam.transform.position.x, 3);
        Assert.False(forward.enabled || forward.GetComponent<Image>().enabled);
        Assert.True(back.enabled && back.GetComponent<Image>().enabled);
        back.Click();
        PlayerLoop.Seconds(2.1f);
        Assert.Equal(0, cam.transform.position.x, 3);

        cam.gameObject.AddComponent<CameraDrag>();
        PlayerLoop.Press(new Vector2(900, 500));
        PlayerLoop.Move(new Vector2(1000, 600));
        PlayerLoop.Frames(2);
        Assert.True(cam.transform.position.x < 0);
        Assert.Equal(0, cam.transform.position.y);
        float x = cam.transform.position.x;
        PlayerLoop.Release(new Vector2(1200, 500));
        PlayerLoop.Frames(2);
        Assert.Equal(x, cam.transform.position.x);
    }

    [Fact]
    public void RadarChartShowsOnTheFirstVisitAndAboutUsOpensItsLinks()
    {
        MainCamera();
        Sound();
        PlayerPrefs.SetString("FirstTimeEnter", "y");
        var chart = Panel<UI_RadarChart>("UI_RadarChart");
        chart.CvsNeedToShow = new[] { Make<Canvas>("A"), Make<Canvas>("B") };
        foreach (var c in chart.CvsNeedToShow) c.enabled = false;
        PlayerLoop.Seconds(1);
        Assert.True(Shown(chart));
        Assert.False(chart.CvsNeedToShow[0].enabled);
        chart.CloseChart();
        PlayerLoop.Seconds(0.35f);
        Assert.True(!Shown(chart) && chart.CvsNeedToShow[0].enabled && !chart.CvsNeedToShow[1].enabled);
        PlayerLoop.Seconds(0.3f);
        Assert.True(chart.CvsNeedToShow[1].enabled);

        var about = Make<UIAboutUsMgr>("UIAboutUsMgr");
        var scroll = new GameObject("Scroll View");
        var close = Make<Button>("Close");
        Set(about, "_btnClose", close);
        Set(about, "_goScroll", scroll);
        about.IsShowXieYi = true;
        Button aboutUs = Make<Button>("关于我们"), xieYi = Make<Button>("隐私协议");
        scroll.SetActive(false);
        PlayerLoop.Frame();
        aboutUs.Click();
        Assert.Equal("http://studio.example/", Application.OpenedUrls.Last());
        xieYi.Click();
        Assert.True(scroll.activeSelf);
        close.Click();
        Assert.False(scroll.activeSelf);
    }
}
