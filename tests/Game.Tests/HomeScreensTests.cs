/*
 * Exercises the home-scene scripts one area at a time: panels and menu locking, camera paging and
 * drag, sound toggles and voices, the language reload, coin unlocks, the more-games lists, loading
 * screens that seed Game.db, and scene entries. Each fact wires components by hand the way a scene
 * would, using Set to reach private fields by reflection. It then steps PlayerLoop and asserts on
 * visible state, PlayerPrefs, scene history, recorded AndroidJavaObject calls or Game.db rows read
 * back through Microsoft.Data.Sqlite. Facts that read the shared recorders clear them first.
 */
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
    static void Set(object o, params (string field, object value)[] fields)
    {
        // Each field is looked up by name on the runtime type, including non-public instance
        // fields. A misspelled name makes GetField return null, and SetValue then throws
        // NullReferenceException.
        foreach (var (f, v) in fields) o.GetType().GetField(f, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(o, v);
    }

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
        // The Canvas starts disabled. Shown judges a panel's visibility from the first Canvas on
        // or below it, not from the root object's active state.
        Make<Canvas>("Canvas", p.transform).enabled = false;
        return p;
    }

    static bool Shown(Component panel) => panel.GetComponentInChildren<Canvas>().enabled;

    /// <summary>
    /// Returns the arguments of the latest recorded Call to the named method. Last throws if there
    /// is none, so facts using this clear Calls at their start to keep earlier tests' calls out.
    /// </summary>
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
        var (uiInfo, uiConfig, uiMore) = (Panel<UI_Info>("UI_Info"), Panel<UI_Config>("UI_Config"), Panel<UI_More>("UI_More"));
        var (likeUs, contact) = (Make<UI_LikeUs>("UI_LikeUs"), Make<UI_ContactUs>("UI_ContactUs"));
        // The same three menu buttons go to UI_Home, UI_Info and UI_Config, so whichever panel is
        // open locks and unlocks one shared set.
        var menu = (info.gameObject, setting.gameObject, more.gameObject);
        (home.ui_Info, home.ui_Setting, home.ui_More) = (uiInfo.gameObject, uiConfig.gameObject, uiMore.gameObject);
        (home.btn_Info, home.btnSetting, home.btnMore) = menu;
        (uiInfo.btnInfo, uiInfo.btnSetting, uiInfo.btnMore) = menu;
        (uiConfig.btnInfo, uiConfig.btnSetting, uiConfig.btnMore) = menu;
        (uiConfig.toggleMusic, uiConfig.toggleEffect) = (Make<Toggle>("Music"), Make<Toggle>("Effect"));
        uiConfig.toggleMusic.isOn = uiConfig.toggleEffect.isOn = true;
        info.onClick.AddListener(home.showInfo);
        setting.onClick.AddListener(home.showConfig);
        more.onClick.AddListener(home.showMore);
        like.onClick.AddListener(home.showLikeUs);
        // A frame before any click lets the components start.
        PlayerLoop.Frame();
        bool menuOn() => info.enabled && setting.enabled && more.enabled;

        info.Click();
        // Opening a panel pauses time and disables all three menu buttons.
        Assert.True(Time.timeScale == 0 && Shown(uiInfo) && !info.enabled && !setting.enabled && !more.enabled);
        setting.Click();   // a locked menu button does nothing
        Assert.False(Shown(uiConfig));
        // SendEmail and RateUs leave the app as Android calls; only their arguments are checked.
        uiInfo.SendEmail();
        uiInfo.RateUs();
        Assert.Equal(new object[] { "contact@mail.example" }, LastCall("SendEmail"));
        Assert.Equal(new object[] { "", "YOUR_APP_PACKAGE_ID" }, LastCall("RateUs"));
        // Back restores timeScale 1, hides the panel and re-enables the menu.
        uiInfo.Back();
        Assert.True(Time.timeScale == 1 && !Shown(uiInfo) && menuOn());

        setting.Click();
        Assert.True(Time.timeScale == 0 && Shown(uiConfig) && !menuOn());
        // Saving with music off closes the panel and restarts time. It disables BGM on the
        // SoundManager but leaves effects on.
        uiConfig.toggleMusic.isOn = false;
        uiConfig.Save();
        Assert.True(Time.timeScale == 1 && !Shown(uiConfig) && menuOn());
        Assert.True(!SoundManager.instance.BGMEnable && SoundManager.instance.EffectEnable);

        more.Click();
        Assert.True(Time.timeScale == 0 && Shown(uiMore) && !menuOn());
        // GoToApp issues the same RateUs call with the given package name and restarts time.
        uiMore.GoToApp("com.example.gameone");
        Assert.Equal(new object[] { "", "com.example.gameone" }, LastCall("RateUs"));
        Assert.Equal(1, Time.timeScale);

        // The like button opens UI_Info's panel and pauses time. UI_LikeUs.LikeUs then sends
        // RateMe and sets timeScale back to 1.
        like.Click();
        Assert.True(Time.timeScale == 0 && Shown(uiInfo));
        likeUs.LikeUs();
        Assert.Equal(new object[] { "" }, LastCall("RateMe"));
        Assert.Equal(1, Time.timeScale);
        // Time is paused again by hand so that SendQQ's restore of timeScale 1 can be seen on its
        // own.
        Time.timeScale = 0;
        contact.SendQQ();
        Assert.Equal(new object[] { "100000000" }, LastCall("SendQQMsg"));
        Assert.Equal(1, Time.timeScale);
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
        // cameraPosX lists two pages, at x = 0 and 17.8.
        PlayerLoop.Frame();

        // Forward slides the camera to 17.8 within about 2 s. On the last page the forward button
        // and its Image are disabled and back is enabled.
        forward.Click();
        PlayerLoop.Seconds(2.1f);
        Assert.Equal(17.8f, cam.transform.position.x, 3);
        Assert.False(forward.enabled || forward.GetComponent<Image>().enabled);
        Assert.True(back.enabled && back.GetComponent<Image>().enabled);
        back.Click();
        PlayerLoop.Seconds(2.1f);
        Assert.Equal(0, cam.transform.position.x, 3);

        // Pressing at (900, 500) and moving by +100, +100 pixels leaves the camera at a negative x
        // with y still 0. The pan is horizontal only and runs against the pointer.
        cam.gameObject.AddComponent<CameraDrag>();
        PlayerLoop.Press(new Vector2(900, 500));
        PlayerLoop.Move(new Vector2(1000, 600));
        PlayerLoop.Frames(2);
        Assert.True(cam.transform.position.x < 0);
        Assert.Equal(0, cam.transform.position.y);
        float x = cam.transform.position.x;
        // Further frames after release leave x where it was, so the camera does not keep moving
        // once the touch ends.
        PlayerLoop.Release(new Vector2(1200, 500));
        PlayerLoop.Frames(2);
        Assert.Equal(x, cam.transform.position.x);
    }

    [Fact]
    public void RadarChartShowsOnTheFirstVisitAndAboutUsOpensItsLinks()
    {
        MainCamera();
        Sound();
        // With FirstTimeEnter set to 'y', the chart shows by itself within a second while the
        // listed canvases stay hidden.
        PlayerPrefs.SetString("FirstTimeEnter", "y");
        var chart = Panel<UI_RadarChart>("UI_RadarChart");
        chart.CvsNeedToShow = new[] { Make<Canvas>("A"), Make<Canvas>("B") };
        foreach (var c in chart.CvsNeedToShow) c.enabled = false;
        PlayerLoop.Seconds(1);
        Assert.True(Shown(chart));
        Assert.False(chart.CvsNeedToShow[0].enabled);
        // CloseChart hides the chart and re-enables the listed canvases one at a time. The first
        // is back by 0.35 s and the second by 0.65 s.
        chart.CloseChart();
        PlayerLoop.Seconds(0.35f);
        Assert.True(!Shown(chart) && chart.CvsNeedToShow[0].enabled && !chart.CvsNeedToShow[1].enabled);
        PlayerLoop.Seconds(0.3f);
        Assert.True(chart.CvsNeedToShow[1].enabled);

        var about = Make<UIAboutUsMgr>("UIAboutUsMgr");
        var scroll = new GameObject("Scroll View");
        var close = Make<Button>("Close");
        Set(about, ("_btnClose", close), ("_goScroll", scroll));
        about.IsShowXieYi = true;
        // These buttons are given to no field, so the manager can reach them only through their
        // names, which must match exactly.
        Button aboutUs = Make<Button>("关于我们"), xieYi = Make<Button>("隐私协议");
        scroll.SetActive(false);
        PlayerLoop.Frame();
        // The about button opens a URL, recorded in Application.OpenedUrls. The second button
        // shows the scroll view, and Close hides it again.
        aboutUs.Click();
        Assert.Equal("http://studio.example/", Application.OpenedUrls.Last());
        xieYi.Click();
        Assert.True(scroll.activeSelf);
        close.Click();
        Assert.False(scroll.activeSelf);
    }

    // ---- 4. Sound settings ----

    static Toggle Tog(string name, bool on)
    {
        var t = Make<Toggle>(name);
        t.isOn = on;
        return t;
    }

    [Fact]
    public void SoundTogglesFollowTheMuteFlagsAndSwitchTheSoundManager()
    {
        var sound = Sound();
        sound.bgmSource.clip = new AudioClip { name = "BGM" };
        sound.bgmSource.loop = true;
        sound.bgmSource.Play();
        // The saved voice mute is 'y' while the voice toggle starts on.
        PlayerPrefs.SetString("MuteVoice", "y");
        var voices = Make<AudioSource>("VoiceManager");
        voices.gameObject.AddComponent<VoiceManager>();
        var spread = Make<SpreadUI>("SpreadUI");
        (spread.togBGM, spread.togEffect, spread.togVoice) = (Tog("BGM", true), Tog("Effect", true), Tog("Voice", true));
        spread.togBGM.onValueChanged.AddListener(_ => spread.OnClickBGM());
        spread.togEffect.onValueChanged.AddListener(_ => spread.OnClickEffect());
        var (mask, panel) = (new GameObject("Mask"), new GameObject("SettingPanel"));
        Set(spread, ("_goMask", mask));
        panel.transform.localPosition = new Vector3(0, 1300, 0);
        panel.SetActive(false);
        mask.SetActive(false);
        PlayerLoop.Frame();

        // The voice toggle (on) matched the saved mute: the mute is flipped; the others differed and stay.
        var audio = Singleton<AudioManager>.Instance;
        Assert.True(!audio.IsMuteVoice() && !voices.mute && PlayerPrefs.GetString("MuteVoice") == "n");
        Assert.False(audio.IsMuteBGM() || audio.IsMuteEffect());
        Assert.True(spread.togVoice.isOn);

        // Turning BGM off disables it on the SoundManager, stops bgmSource, and plays the clip
        // '按钮' through the AudioManager's second AudioSource.
        spread.togBGM.isOn = false;
        Assert.False(sound.BGMEnable || sound.bgmSource.isPlaying);
        Assert.Contains("按钮", audio.GetComponents<AudioSource>()[1].Played);
        spread.togEffect.isOn = false;
        // With effects off, PlaySingle records nothing on efxSource.
        sound.PlaySingle(new AudioClip { name = "Tap" });
        Assert.Empty(sound.efxSource.Played);
        spread.togBGM.isOn = true;
        Assert.True(sound.bgmSource.isPlaying);

        // Show activates the panel and the mask and moves the panel from y = 1300 to 0 within 0.6
        // s. Close moves it back and deactivates both.
        spread.Show(panel);
        PlayerLoop.Seconds(0.6f);
        Assert.True(panel.activeSelf && mask.activeSelf);
        Assert.Equal(0, panel.transform.localPosition.y, 3);
        spread.Close(panel);
        PlayerLoop.Seconds(0.6f);
        Assert.False(panel.activeSelf || mask.activeSelf);
        Assert.Equal(1300, panel.transform.localPosition.y, 3);
    }

    [Fact]
    public void VoicesPlayByNameOneAfterAnotherUntilStopped()
    {
        // Voice clips are loaded by name under 'Audio/Voices/'. Each lasts 0.5 s, so a two-name
        // sequence ends after about 1 s.
        PlayerLoop.RegisterAsset("Audio/Voices/Hello", new AudioClip { name = "Hello", length = 0.5f });
        PlayerLoop.RegisterAsset("Audio/Voices/Bye", new AudioClip { name = "Bye", length = 0.5f });
        var source = Make<AudioSource>("VoiceManager");
        var voices = source.gameObject.AddComponent<VoiceManager>();
        PlayerLoop.Frame();

        // A single name returns its clip, or null when no clip exists under that name.
        Assert.Equal("Bye", voices.PlayVoices("Bye").name);
        Assert.Null(voices.PlayVoices("Nobody"));
        voices.PlayVoices(new[] { "Hello", "Bye" });
        Assert.False(voices.IsFinishEffect);
        PlayerLoop.Seconds(1.1f);
        // The first 'Bye' comes from the single play above; 'Hello' and 'Bye' come from the
        // sequence.
        Assert.Equal(new[] { "Bye", "Hello", "Bye" }, source.Played);
        Assert.True(voices.IsFinishEffect);

        // Touched again mid-sequence: the new one starts at its first name; a name without a clip is passed over.
        voices.PlayVoices(new[] { "Hello", "Bye" });
        PlayerLoop.Seconds(0.6f);
        voices.PlayVoices(new[] { "Bye", "Nobody", "Hello" });
        PlayerLoop.Seconds(1.1f);
        // Trace: 'Hello' starts at 0 and 'Bye' at 0.5. The new sequence then plays 'Bye', skips
        // 'Nobody' and plays 'Hello'. After the first three plays this gives Hello, Bye, Bye,
        // Hello.
        Assert.Equal(new[] { "Hello", "Bye", "Bye", "Hello" }, source.Played.Skip(3));
        Assert.True(voices.IsFinishEffect);

        voices.PlayVoices(new[] { "Hello", "Bye" });
        // Stopping mid-sequence means 'Bye' never plays and the source ends up stopped.
        Singleton<AudioManager>.Instance.StopAllEffectAndVoice();
        PlayerLoop.Seconds(1);
        Assert.Equal("Hello", source.Played.Last());
        Assert.False(source.isPlaying);
    }

    // ---- 5. Language ----

    [Fact]
    public void LanguageSwitchReloadsTheSceneWithTheOtherTextsSpritesAndEntrances()
    {
        // Set to true by reflection before the first load. The scene's LanguageMgr then sets the
        // language on that load but not on the reload.
        typeof(LanguageMgr).GetField("_isFirstTimeSetLanguage", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, true);
        // Only the English title sprite is registered. In Chinese the Image is expected to show a
        // sprite named 'Title'.
        PlayerLoop.RegisterAsset("LanguageLocalization/Sprites/ENGSprite/UI/Title", new Sprite { name = "English title" });
        UI_LanguageMgr ui = null;
        EntranceItemLangMgr entrances = null;
        // ui and entrances are reassigned on every load, so checks after the reload read the new
        // scene's objects.
        PlayerLoop.RegisterScene("Home", () =>
        {
            new GameObject("LanguageMgr").AddComponent<LanguageMgr>();
            ui = Make<UI_LanguageMgr>("UI_Language");
            Set(ui, ("_imgs", new[] { Make<Image>("Title") }), ("_togCN", Make<Toggle>("CN")), ("_togENG", Make<Toggle>("ENG")));
            entrances = Make<EntranceItemLangMgr>("Entrances");
            (entrances.CNItems, entrances.ENGItems) = (new[] { new GameObject("CN") }, new[] { new GameObject("ENG") });
        });
        SceneManager.LoadScene("Home");
        PlayerLoop.Frame();
        Toggle tog(string n) => GameObject.Find(n).GetComponent<Toggle>();

        Assert.True(LanguageLocalization.IsChinese && tog("CN").isOn && !tog("ENG").isOn);
        Assert.True(entrances.CNItems[0].activeSelf && !entrances.ENGItems[0].activeSelf);
        Assert.Equal("Title", GameObject.Find("Title").GetComponent<Image>().sprite.name);
        ui.SetChinese();   // already Chinese: no reload
        PlayerLoop.Frame();
        // History still holds the one load.
        Assert.Single(SceneManager.History);

        // SetEnglish reloads Home, and two frames later History holds two loads.
        ui.SetEnglish();
        PlayerLoop.Frames(2);
        Assert.Equal(new[] { "Home", "Home" }, SceneManager.History);
        // The reloaded scene's LanguageMgr (Chinese) sets the language only on the first load.
        Assert.True(!LanguageLocalization.IsChinese && tog("ENG").isOn && !tog("CN").isOn);
        Assert.True(entrances.ENGItems[0].activeSelf && !entrances.CNItems[0].activeSelf);
        Assert.Equal("English title", GameObject.Find("Title").GetComponent<Image>().sprite.name);
        Assert.Null(LanguageLocalization.GetSubtitle("none"));   // the subtitle table came with English
    }

    // ---- 6. Coin unlocks ----

    static Text Coins()
    {
        // A UI_Coins with a Text child. Its returned Text shows the coin count the unlock facts
        // check.
        var coins = Make<UI_Coins>("UI_Coins");
        coins.UI_Text = Make<Text>("Text").gameObject;
        return coins.UI_Text.GetComponent<Text>();
    }

    /// <summary>A shop front: its sprite with a coin label and a blinking outline below.</summary>
    static (SpriteRenderer front, SpriteRenderer label, Blink outline) Front(string name)
    {
        // A shop front: the sprite, a CoinsLabel sprite and a Blink outline with its own sprite
        // below it.
        var front = Make<SpriteRenderer>(name);
        var label = Make<SpriteRenderer>("CoinsLabel", front.transform);
        var outline = Make<Blink>("Outline", front.transform);
        outline.gameObject.AddComponent<SpriteRenderer>();
        return (front, label, outline);
    }

    [Fact]
    public void EarnedCoinsUnlockTheShopsInTurnWhileTheyLast()
    {
        var cam = MainCamera().gameObject;
        var drag = cam.AddComponent<HomeDrag>();
        var sound = Sound();
        // 12 coins and all three shops locked. The label reads 7 after the first unlock and 2
        // after the second, so each of those costs 5 here. KaoYa stays locked with 2 coins left.
        PlayerPrefs.SetInt("Coins", 12);
        foreach (var key in new[] { "BaoZiLock", "SteakLock", "KaoYaLock" }) PlayerPrefs.SetString(key, "y");
        var text = Coins();
        var unlock = Make<UnlockAll>("UnlockAll");
        var lockColor = unlock.LockColor = new Color(0.3f, 0.3f, 0.3f, 1);
        (unlock.ClipUnlock, unlock.UnlockParticle) = (new AudioClip { name = "Unlock" }, PlayerLoop.Prefab("Particles/UnlockParticle"));
        var (baozi, steak, kaoya) = (Front("BaoZi"), Front("Steak"), Front("KaoYa"));
        (unlock.SRBaoZi, unlock.CoinsLabelBaoZi, unlock.ChildOutlineBaoZi) = (baozi.front, baozi.label.gameObject, baozi.outline.gameObject);
        (unlock.SRSteak, unlock.CoinsLabelSteak, unlock.ChildOutlineSteak) = (steak.front, steak.label.gameObject, steak.outline.gameObject);
        (unlock.SRKaoYa, unlock.CoinsLabelKaoYa, unlock.ChildOutlineKaoYa) = (kaoya.front, kaoya.label.gameObject, kaoya.outline.gameObject);
        unlock.IQTestRoom = Front("IQRoom").front.gameObject;
        unlock.IQTestRoom.AddComponent<Animator>();
        PlayerLoop.Frame();

        Assert.Equal("7", text.text);
        // During the first unlock the camera is at x = -9.1 with HomeDrag off. By 2 s it reaches
        // 9.7 for the next shop, and by 4.1 s dragging is enabled again.
        Assert.Equal(-9.1f, cam.transform.position.x, 3);
        Assert.False(drag.enabled);
        Assert.NotNull(GameObject.Find("UnlockParticle"));
        Assert.Contains("Unlock", sound.efxSource.Played);
        Assert.True(baozi.front.color == Color.white && !baozi.label.enabled && baozi.outline.enabled);
        PlayerLoop.Seconds(2);
        Assert.Equal(9.7f, cam.transform.position.x, 3);
        PlayerLoop.Seconds(2.1f);
        Assert.True(drag.enabled);
        Assert.Equal("2", text.text);
        Assert.Equal((2, "n", "n", "y"), (PlayerPrefs.GetInt("Coins"), PlayerPrefs.GetString("BaoZiLock"), PlayerPrefs.GetString("SteakLock"), PlayerPrefs.GetString("KaoYaLock")));
        // KaoYa keeps the lock color and its coin label, with the outline off. The IQ room is
        // tinted with the lock color and its Animator is disabled.
        Assert.True(kaoya.front.color == lockColor && kaoya.label.enabled && !kaoya.outline.enabled);
        Assert.True(unlock.IQTestRoom.GetComponentInChildren<SpriteRenderer>().color == lockColor && !unlock.IQTestRoom.GetComponent<Animator>().enabled);
    }

    [Fact]
    public void TheRoastDuckShopIsRefusedWithTooFewCoinsAndBoughtWithEnough()
    {
        var cam = MainCamera();
        cam.gameObject.AddComponent<Animator>();
        cam.gameObject.AddComponent<HomeDrag>().enabled = false;
        var parade = cam.gameObject.AddComponent<HomeParade>();
        var sound = Sound();
        var text = Coins();
        // The 'Alien'-tagged object is expected to be destroyed within 2 s even when the purchase
        // is refused.
        var alien = new GameObject("Alien") { tag = "Alien" };
        PlayerPrefs.SetString("KaoYaLock", "y");
        // Each call builds a fresh locked KaoYa front at x = 13 with its own UnlockShop.
        UnlockShop Shop()
        {
            var (front, label, outline) = Front("KaoYa");
            front.transform.position = new Vector3(13, 1, 0);
            var shop = front.gameObject.AddComponent<UnlockShop>();
            (shop.CoinsLabel, shop.ChildOutline, shop.CameraMain) = (label.gameObject, outline.gameObject, cam);
            (shop.UnlockParticle, shop.ClipUnlock, shop.ClipUnlockVoice) = (PlayerLoop.Prefab("Particles/Stars"), new AudioClip { name = "Unlock" }, new AudioClip { name = "NewShop" });
            return shop;
        }

        // With 9 coins the shop stays locked, its coin label stays visible and the camera does not
        // move.
        PlayerPrefs.SetInt("Coins", 9);
        var poor = Shop();
        PlayerLoop.Seconds(2);
        Assert.True(alien == null);
        Assert.True(poor.CoinsLabel.GetComponent<SpriteRenderer>().enabled && PlayerPrefs.GetString("KaoYaLock") == "y");
        Assert.Equal(0, cam.transform.position.x);

        // With 25 coins the camera jumps to the shop's x = 13. HomeDrag is on and HomeParade and
        // the camera Animator are off. By 1.3 s, 25 - 10 = 15 coins remain.
        PlayerPrefs.SetInt("Coins", 25);
        var rich = Shop();
        PlayerLoop.Frame();
        Assert.Equal(13, cam.transform.position.x);
        Assert.True(cam.GetComponent<HomeDrag>().enabled && !parade.enabled && !cam.GetComponent<Animator>().enabled);
        PlayerLoop.Seconds(1.3f);
        Assert.Equal((15, "n", "15"), (PlayerPrefs.GetInt("Coins"), PlayerPrefs.GetString("KaoYaLock"), text.text));
        // The particle clone appears at the shop's own position. 'Unlock' plays on efxSource and
        // 'NewShop' on channel 2.
        Assert.Equal(new Vector3(13, 1, 0), GameObject.Find("Stars(Clone)").transform.position);
        Assert.True(sound.efxSource.Played.Contains("Unlock") && sound.efxSourceChannel2.Played.Contains("NewShop"));
        Assert.False(rich.CoinsLabel.GetComponent<SpriteRenderer>().enabled);
    }

    // ---- 7. More games ----

    static void Click(GameObject go) => go.GetComponent<EventTriggerListener>().OnPointerClick(null);

    [Fact]
    public void MoreGameItemsShowAShuffleOfTheConfigAndAClickOpensThatAppsPage()
    {
        // Clears message listeners registered by earlier tests.
        MessageCenter.ClearMsgListener();
        AndroidJavaObject.Calls.Clear();
        var uiMore = Make<UI_More>("UI_More");
        var items = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            items[i] = new GameObject("Item" + i);
            Make<Image>("Icon", items[i].transform).gameObject.AddComponent<ParticleSystem>();
            items[i].SetActive(false);
        }
        var morePanel = new GameObject("MoreGamePanel");
        morePanel.SetActive(false);
        var mgr = Make<UIMoreGameItemMgr>("UIMoreGameItemMgr");
        Set(mgr, ("_items", items), ("_uiMore", uiMore), ("_btnMorePanel", Make<Button>("BtnMore")), ("_moreGamePanel", morePanel));
        Make<MoreGameCall>("MoreGameCall");
        PlayerLoop.Frame();

        // UIMoreGameConfig lists three entries. The three items take their names, possibly in
        // another order (hence OrderBy), and each entry's sprite.
        var list = Singleton<UIMoreGameConfig>.Instance.SpreadUIList;
        Assert.Equal(new[] { "游戏一", "游戏二", "游戏三" }, list.Select(n => n.Name));
        Assert.Equal(list.Select(n => n.Name).OrderBy(n => n), items.Select(i => i.name).OrderBy(n => n));
        Assert.All(items, i => Assert.Equal(list.Single(n => n.Name == i.name).Sprite, i.GetComponentInChildren<Image>(true).sprite.name));
        // Item 0 is still inactive at 1.4 s. By 2.8 s the items sit at y = 140, 280 and 420.
        PlayerLoop.Seconds(1.4f);
        Assert.False(items[0].activeSelf);
        PlayerLoop.Seconds(1.4f);
        Assert.Equal(new[] { 140f, 280f, 420f }, items.Select(i => ((RectTransform)i.transform).anchoredPosition.y));

        // Clicking an item opens its package through RateUs and plays the particle under its icon.
        Click(items[1]);
        Assert.Equal(new object[] { "", list.Single(n => n.Name == items[1].name).Packname }, LastCall("RateUs"));
        Assert.True(items[1].GetComponentInChildren<ParticleSystem>().isPlaying);
        GameObject.Find("BtnMore").GetComponent<Button>().Click();
        Assert.True(morePanel.activeSelf);
    }

    [Fact]
    public void MoreGamesPanelListsEveryEntryAndTheMenuButtonOpensAndClosesTheMenu()
    {
        MainCamera();
        AndroidJavaObject.Calls.Clear();
        // English is set, so the rows show English names while keeping the Chinese entry names as
        // object names.
        LanguageLocalization.IsChinese = false;
        var uiMore = Make<UI_More>("UI_More");
        var panel = Make<UIMoreGamePanelMgr>("MoreGamePanel");
        var container = new GameObject("Container");
        ((RectTransform)container.transform).sizeDelta = new Vector2(1400, 300);
        var group = new GameObject("Group");
        var row = PlayerLoop.Prefab("Prefabs/MoreGameItem", go =>
        {
            go.AddComponent<Image>();
            Make<Text>("Name", go.transform);
            Make<Image>("Icon", go.transform);
        });
        Set(panel, ("_container", container), ("_groupContainer", group), ("_preItem", row), ("_uiMore", uiMore), ("_btnBack", Make<Button>("Back")));

        var menu = Make<Button>("BtnMenu");
        var items = new[] { new GameObject("Share").transform, new GameObject("Rate").transform };
        var spots = new[] { new GameObject("P1").transform, new GameObject("P2").transform };
        spots[0].localPosition = new Vector3(0, 150, 0);
        spots[1].localPosition = new Vector3(0, 300, 0);
        var miniGame = (RectTransform)new GameObject("MiniGame").transform;
        miniGame.anchoredPosition = new Vector2(100, 0);
        var more = menu.gameObject.AddComponent<UIMoreMgr>();
        Set(more, ("_Items", items), ("_trans", spots), ("_goMiniGame", miniGame.gameObject));
        PlayerLoop.Frame();

        Assert.Equal(new[] { "Game One", "Game Two", "Game Three" }, group.GetComponentsInChildren<Text>().Select(t => t.text));
        Assert.Equal(2100, ((RectTransform)container.transform).sizeDelta.x);   // a third row widens it
        // Rows are found by the Chinese entry name even though English text is shown.
        Click(group.transform.Find("游戏二").gameObject);
        Assert.Equal(new object[] { "", "com.example.gametwo" }, LastCall("RateUs"));
        GameObject.Find("Back").GetComponent<Button>().Click();
        Assert.False(panel.gameObject.activeSelf);

        // Menu items start at scale zero. One click spreads them to their spots at full scale and
        // moves MiniGame from x = 100 to -460 within 0.6 s; a second click folds everything back.
        Assert.Equal(Vector3.zero, items[0].localScale);
        menu.Click();
        PlayerLoop.Seconds(0.6f);
        Assert.True(items[1].localPosition == spots[1].localPosition && items[1].localScale == Vector3.one);
        Assert.Equal(-460, miniGame.anchoredPosition.x, 3);
        menu.Click();
        PlayerLoop.Seconds(0.6f);
        Assert.True(items[1].localPosition == Vector3.zero && items[1].localScale == Vector3.zero);
        Assert.Equal(100, miniGame.anchoredPosition.x, 3);
    }

    [Fact]
    public void TheMoreGamesWindowOpensByItselfFromTheThirdPlay()
    {
        MainCamera();
        AndroidJavaObject.Calls.Clear();
        // A third play opens the window with no click.
        PlayerPrefs.SetInt("GamePlayTimes", 3);
        var target = new GameObject("Target").transform;
        target.localPosition = new Vector3(0, 1200, 0);
        var bone = Make<DragonBones.UnityArmatureComponent>("Bg");
        var container = (RectTransform)new GameObject("Container").transform;
        Set(Make<MoreUIMgr>("MoreUIMgr"), ("_container", container.gameObject), ("_goPre", PlayerLoop.Prefab("Prefabs/MoreItem", go => go.AddComponent<Image>())),
            ("_uiMore", Make<UI_More>("UI_More")), ("_goTarget", target.gameObject), ("_btnClose", Make<Button>("Close")), ("_bgBone", bone),
            ("_btnNewShow", Make<Button>("More")), ("_goMask", new GameObject("Mask")));
        var ended = new System.Collections.Generic.List<string>();
        bone.AddDBEventListener(DragonBones.EventObject.COMPLETE, (t, e) => ended.Add(e.animationState.name));
        PlayerLoop.Seconds(2.6f);

        // The target slides from y = 1200 to 20 and the container gets three items and a height of
        // 250. The bone completes 'Start' then 'Idle2', and IsShowMoreGameUI is saved as 1.
        Assert.Equal(20, target.localPosition.y, 3);
        Assert.Equal(new[] { "游戏一", "游戏二", "游戏三" }, container.GetComponentsInChildren<Image>().Select(i => i.name));
        Assert.Equal(250, container.sizeDelta.y);
        Assert.Equal(new[] { "Start", "Idle2" }, ended);
        Assert.Equal(1, PlayerPrefs.GetInt("IsShowMoreGameUI"));
        Click(container.Find("游戏三").gameObject);
        Assert.Equal(new object[] { "", "com.example.gamethree" }, LastCall("RateUs"));

        // Close slides the target back and removes the mask. Reopening through 'More' still leaves
        // three children, so the items are not added twice.
        GameObject.Find("Close").GetComponent<Button>().Click();
        PlayerLoop.Seconds(0.6f);
        Assert.True(target.localPosition.y == 1200 && !GameObject.Find("Mask"));
        GameObject.Find("More").GetComponent<Button>().Click();
        PlayerLoop.Seconds(0.6f);
        Assert.Equal(3, container.childCount);
    }

    // ---- 8. Loading and entries ----

    /// <summary>ID:IsLock:Stars of each row of a table of Game.db.</summary>
    static string[] Rows(string table)
    {
        // tb_hotpot has IsSpicy where the other tables have IsLock, so for that table the middle
        // number is IsSpicy.
        using var db = new Microsoft.Data.Sqlite.SqliteConnection("Data Source=" + Application.persistentDataPath + "/Game.db");
        db.Open();
        var cmd = db.CreateCommand();
        // For example, row 2 locked with no stars reads '2:1:0'.
        cmd.CommandText = "select ID, " + (table == "tb_hotpot" ? "IsSpicy" : "IsLock") + ", Stars from " + table + " order by ID";
        using var r = cmd.ExecuteReader();
        var rows = new System.Collections.Generic.List<string>();
        while (r.Read()) rows.Add(r.GetInt32(0) + ":" + r.GetInt32(1) + ":" + r.GetInt32(2));
        return rows.ToArray();
    }

    [Fact]
    public void ALoadingScreenSeedsGameDbAndThenLoadsItsShop()
    {
        PlayerLoop.RegisterScene("LoadingToBaoZi", () =>
        {
            var loading = new GameObject("UI_Loading");
            loading.AddComponent<UI_Loading>().nextScene = "BaoZi";
            new GameObject("DataBase").AddComponent<DataBaseBaoZi>();
        });
        SceneManager.LoadScene("LoadingToBaoZi");
        // At 2.1 s the loading scene is still current and tb_baozi is already seeded. 0.2 s later
        // BaoZi loads.
        PlayerLoop.Seconds(2.1f);
        Assert.Equal("LoadingToBaoZi", Scene);
        Assert.Equal(new[] { "1:0:0", "2:1:0", "3:1:0" }, Rows("tb_baozi"));
        PlayerLoop.Seconds(0.2f);
        Assert.Equal(new[] { "LoadingToBaoZi", "BaoZi" }, SceneManager.History);
    }

    [Fact]
    public void TheLoadersSeedTheirTablesOnceKeepingSavedProgress()
    {
        void RunLoaders()
        {
            var go = new GameObject("DataBase");
            go.AddComponent<DataBaseBaoZi>();
            go.AddComponent<DataBaseJiaoZi>();
            go.AddComponent<DataBaseSpringRoll>();
            go.AddComponent<DataBaseHotPot>();
            go.AddComponent<DataBaseKaoYa>();
            PlayerLoop.Frame();
        }
        // The first run seeds each table: row 1 unlocked and the rest locked, with no stars.
        // tb_hotpot gets 14 rows.
        RunLoaders();
        Assert.Equal(new[] { "1:0:0", "2:1:0", "3:1:0" }, Rows("tb_jiaozi"));
        Assert.Equal(new[] { "1:0:0", "2:1:0", "3:1:0" }, Rows("tb_springroll"));
        Assert.Equal((14, "1:0:0", "2:1:0"), (Rows("tb_hotpot").Length, Rows("tb_hotpot")[0], Rows("tb_hotpot")[1]));

        using (var db = new Microsoft.Data.Sqlite.SqliteConnection("Data Source=" + Application.persistentDataPath + "/Game.db"))
        {
            db.Open();
            var cmd = db.CreateCommand();
            // Writes progress as play would: row 2 unlocked with 3 stars.
            cmd.CommandText = "update tb_baozi set IsLock = $lock, Stars = $stars where ID = $id";
            cmd.Parameters.AddWithValue("$lock", 0);
            cmd.Parameters.AddWithValue("$stars", 3);
            cmd.Parameters.AddWithValue("$id", 2);
            cmd.ExecuteNonQuery();
        }
        // Empties the connection pools so that no pooled connection stays open on the file between
        // the write and the rerun.
        Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
        RunLoaders();
        // The rerun keeps the saved 2:0:3 rather than reseeding the row.
        Assert.Equal(new[] { "1:0:0", "2:0:3", "3:1:0" }, Rows("tb_baozi"));
    }

    [Theory]
    [InlineData("DataBaseBaoZi", "tb_baozi")]
    [InlineData("DataBaseJiaoZi", "tb_jiaozi")]
    [InlineData("DataBaseSpringRoll", "tb_springroll")]
    [InlineData("DataBaseHotPot", "tb_hotpot")]
    [InlineData("GameData.UpdateData", "tb_springroll")]
    [InlineData("GameData.InitSpringRollCookingInfoList", "tb_springroll")]
    [InlineData("GameData.InitBaoZiCookingInfoList", "tb_baozi")]
    [InlineData("GameData2.InitHotPotList", "tb_hotpot")]
    [InlineData("GameData2.UpdateData", "tb_baozi")]
    [InlineData("GameData2.InitJiaoZiCookingInfoList", "tb_jiaozi")]
    [InlineData("GameData2.InitBaoZiCookingInfoList", "tb_baozi")]
    public void OnAFreshInstallTheFirstReaderCopiesTheBundledDatabaseWhole(string reader, string table)
    {
        // The bundle: the dishes' tables as the loaders make them, each third row with 2 stars.
        var go = new GameObject("DataBase");
        // The loaders build the four tables that then serve as the bundled copy.
        go.AddComponent<DataBaseBaoZi>(); go.AddComponent<DataBaseJiaoZi>(); go.AddComponent<DataBaseSpringRoll>(); go.AddComponent<DataBaseHotPot>();
        PlayerLoop.Frame();
        Object.Destroy(go);
        using (var db = new Microsoft.Data.Sqlite.SqliteConnection("Data Source=" + Application.persistentDataPath + "/Game.db"))
        {
            db.Open();
            var cmd = db.CreateCommand();
            // Third rows get 2 stars, which a fresh seed never has, so a copy of the bundle can be
            // told apart.
            cmd.CommandText = "update tb_baozi set Stars = 2 where ID = 3; update tb_jiaozi set Stars = 2 where ID = 3; update tb_springroll set Stars = 2 where ID = 3; update tb_hotpot set Stars = 2 where ID = 3";
            cmd.ExecuteNonQuery();
        }
        Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
        var package = System.IO.Path.Combine(DataDir, "package");
        System.IO.Directory.CreateDirectory(System.IO.Path.Combine(package, "StreamingAssets"));
        // After the move, persistentDataPath has no Game.db and the file sits under the package's
        // StreamingAssets.
        System.IO.File.Move(Application.persistentDataPath + "/Game.db", System.IO.Path.Combine(package, "StreamingAssets", "Game.db"));
        // The variable is set only around the reader call, and the finally block clears it again.
        System.Environment.SetEnvironmentVariable("GAME_DATA_PATH", package);
        try
        {
            switch (reader)
            {
                case "GameData.UpdateData": GameData.UpdateData(0, 1, 3); break;
                case "GameData.InitSpringRollCookingInfoList": GameData.InitSpringRollCookingInfoList(); break;
                case "GameData.InitBaoZiCookingInfoList": GameData.InitBaoZiCookingInfoList(); break;
                case "GameData2.InitHotPotList": GameData2.InitHotPotList(); break;
                case "GameData2.UpdateData": GameData2.UpdateData(1); break;
                case "GameData2.InitJiaoZiCookingInfoList": GameData2.InitJiaoZiCookingInfoList(); break;
                case "GameData2.InitBaoZiCookingInfoList": GameData2.InitBaoZiCookingInfoList(); break;
                // Loader names are resolved as types in the game's assembly, added as a component,
                // and run for one frame.
                default: new GameObject("DataBase").AddComponent(typeof(GameData).Assembly.GetType(reader)); PlayerLoop.Frame(); break;
            }
        }
        finally { System.Environment.SetEnvironmentVariable("GAME_DATA_PATH", null); }
        // The third row ending in ':2' means the reader's table came from the bundled file.
        Assert.EndsWith(":2", Rows(table)[2]);
    }

    [Fact]
    public void EntriesLoadTheirScenesWhenTheirConditionsHold()
    {
        // Each mini-game button loads its scene; a fresh manager is built for every pair.
        foreach (var (button, scene) in new[] { ("_btnGame1", "ShotGame"), ("_btnGame2", "HarvestingFruit"), ("_btnGame3", "DodgeGame") })
        {
            var mgr = Make<UIMiniGameMgr>("UIMiniGameMgr");
            Set(mgr, new[] { "_btnGame1", "_btnGame2", "_btnGame3" }.Select(f => (f, (object)Make<Button>(f))).ToArray());
            PlayerLoop.Frame();
            GameObject.Find(button).GetComponent<Button>().Click();
            PlayerLoop.Frame();
            Assert.Equal(scene, Scene);
        }

        // On the first play with IQ not played, the IQ entry loads 'IQTest Level Select' and marks
        // it played, while EntryToMiniGame loads nothing.
        PlayerPrefs.SetInt("GamePlayTimes", 1);
        GameData2.SetPlayedIQ("n");
        Make<EntryToMiniGame>("EntryToMiniGame");   // only from the second play
        Make<UI_EntryToIQTest>("UI_EntryToIQTest");
        PlayerLoop.Frame();
        Assert.Equal(("IQTest Level Select", "y"), (Scene, GameData2.GetPlayedIQ()));
        // On the second play the mini-game entry loads HarvestingFruit and saves PlayMiniGame 'y',
        // while the IQ entry does not load again.
        PlayerPrefs.SetInt("GamePlayTimes", 2);
        Make<UI_EntryToIQTest>("UI_EntryToIQTest");
        Make<EntryToMiniGame>("EntryToMiniGame");
        PlayerLoop.Frame();
        Assert.Equal(("HarvestingFruit", "y"), (Scene, PlayerPrefs.GetString("PlayMiniGame")));
        // With PlayMiniGame already 'y', this entry stays put and GoBackToHome with IQIndex 3
        // loads Home.
        Make<EntryToMiniGame>("EntryToMiniGame");
        PlayerPrefs.SetInt("IQIndex", 3);
        Make<GoBackToHome>("GoBackToHome");
        PlayerLoop.Frame();
        Assert.Equal("Home", Scene);
        // A second GoBackToHome and a new UI_ToFruitName leave the scene at Home until the fruit
        // entries are called.
        Make<GoBackToHome>("GoBackToHome");
        var fruit = Make<UI_ToFruitName>("UI_ToFruitName");
        PlayerLoop.Frame();
        Assert.Equal("Home", Scene);
        fruit.GoToFruitMatch();
        PlayerLoop.Frame();
        Assert.Equal("FruitMatch", Scene);
        new GameObject().AddComponent<UI_ToFruitName>().GoToFruitCategory();
        PlayerLoop.Frame();
        Assert.Equal("FruitCategory", Scene);
        // 3 mini-games + IQ test + HarvestingFruit + Home + FruitMatch + FruitCategory = 8 loads.
        Assert.Equal(8, SceneManager.History.Count);   // the once-only entries did not load again
    }

    [Fact]
    public void SceneMgrShowsTheLoaderUntilItsCountReachesAHundred()
    {
        PlayerLoop.RegisterScene("SceneLoading", () =>
        {
            var ctrl = Make<SceneLoadingCtrl>("SceneLoadingCtrl");
            var bone = Make<DragonBones.UnityArmatureComponent>("Bone");
            bone.gameObject.SetActive(false);
            Set(ctrl, ("_bone", bone));
        });
        bool fired = false;
        // A 1 s wait is pending when the scene change starts.
        SingletonMono<WaitToDoSomething>.Instance.WaitForTimeToDo(1, () => fired = true);
        // LoadNextScene goes through 'SceneLoading' with its bone shown. The scene is still
        // loading at 1.9 s and JiaoZi is current by 2.1 s.
        SingletonNormal<SceneMgr>.Instance.LoadNextScene("JiaoZi");
        PlayerLoop.Frames(2);
        Assert.Equal("SceneLoading", Scene);
        Assert.True(GameObject.Find("Bone") != null);
        PlayerLoop.Seconds(1.9f);
        Assert.Equal("SceneLoading", Scene);
        PlayerLoop.Seconds(0.2f);
        Assert.Equal("JiaoZi", Scene);
        Assert.False(fired);   // leaving stops the pending waits
    }
}
