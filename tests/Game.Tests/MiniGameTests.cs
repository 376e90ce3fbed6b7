using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DragonBones;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>Basketball, dodge and harvesting fruit, with the video continue between them.</summary>
public class MiniGameTests : GameTest
{
    const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
    static void Set(object o, string f, object v) => o.GetType().GetField(f, All).SetValue(o, v);
    static T Get<T>(object o, string f) => (T)o.GetType().GetField(f, All).GetValue(o);

    /// <summary>
    /// Gives every serialized reference the scene left to the test a new object, as the scene holds
    /// it: an array's items under one parent, each item under a parent and with three children.
    /// </summary>
    static T Wire<T>(T mb, int n = 3) where T : MonoBehaviour
    {
        foreach (var f in typeof(T).GetFields(All))
        {
            if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
            var t = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
            if (!typeof(Object).IsAssignableFrom(t)) continue;
            var v = f.GetValue(mb);
            if (f.FieldType.IsArray ? ((Array)v).Length > 0 : (Object)v != null) continue;
            var parent = new GameObject(f.Name + " parent");
            var items = Array.CreateInstance(t, f.FieldType.IsArray ? n : 1);
            for (int i = 0; i < items.Length; i++)
            {
                var go = new GameObject(f.Name + i);
                go.transform.SetParent(parent.transform);
                for (int c = 0; c < 3; c++) new GameObject(f.Name + i + "/" + c).transform.SetParent(go.transform);
                object item = t == typeof(GameObject) ? go : t == typeof(Transform) ? go.transform : (object)go.AddComponent(t);
                if (item is Image im) { im.sprite = new Sprite(); im.material = new Material(); }
                items.SetValue(item, i);
            }
            f.SetValue(mb, f.FieldType.IsArray ? items : items.GetValue(0));
        }
        return mb;
    }

    static WatchVideoContinue Continue(string game)
    {
        var w = new GameObject("WatchVideoContinue").AddComponent<WatchVideoContinue>();
        Set(w, game, true);
        Wire(w);
        Get<GameObject>(w, "_continueUI").SetActive(false);
        return w;
    }

    static string[] AdCalls => AndroidJavaObject.Calls.Where(c => c.Kind == "Call").Select(c => c.Member).ToArray();

    // ---- Basketball ---------------------------------------------------------------------------

    ShotGameManager _shot;
    GameObject _ball;

    /// <summary>The ShotGame scene: the ball, the basket prefab, the timer bar, the manager and the continue prompt.</summary>
    void ShotGame(bool watchVideo = false)
    {
        ShotGameBasketball._isSentryball = false;
        AndroidJavaObject.Calls.Clear();
        MainCamera();
        new GameObject("EventSystem").AddComponent<EventSystem>();
        _ball = new GameObject("篮球");
        _ball.AddComponent<CircleCollider2D>();
        _ball.AddComponent<Rigidbody2D>();
        new GameObject("火").AddComponent<ParticleSystem>().transform.SetParent(_ball.transform);
        var ball = _ball.AddComponent<ShotGameBasketball>();
        Set(ball, "_ballXForce", 50f);
        Set(ball, "_ballYForce", 500f);
        var basket = PlayerLoop.Prefab("ShotGame/Basket", g =>
        {
            var board = new GameObject("篮板 2");
            board.transform.SetParent(g.transform);
            var hoop = Box("篮筐", Vector3.zero, "Basket");
            hoop.GetComponent<BoxCollider2D>().isTrigger = true;
            hoop.transform.SetParent(board.transform);
        });
        var bar = Wire(new GameObject("NormalProgress").AddComponent<NormalProgress>());
        bar.MaxProgress = 10;
        _shot = new GameObject("ShotGameManager").AddComponent<ShotGameManager>();
        Set(_shot, "_basket", basket);
        Wire(_shot)._watchVideoContinue = watchVideo;
        Get<Button>(_shot, "_againbtn").transform.parent.gameObject.SetActive(false);
        Continue("ShotGame");
        PlayerLoop.Frame();
    }

    Text Mark => Get<Text>(_shot, "_marktext");

    /// <summary>Drops the ball into the hoop once the basket has slid in; before runs as it falls (a touch of the board...).</summary>
    int Basket(Action before = null, float wait = 1.6f)
    {
        PlayerLoop.Seconds(wait);
        var hoop = Get<GameObject>(_shot, "_Basket").transform.position;
        _ball.transform.position = hoop + new Vector3(-Math.Sign(hoop.x) * 0.3f, 1.5f, 0);
        _ball.GetComponent<Rigidbody2D>().velocity = new Vector2(0, -2);
        before?.Invoke();
        var was = Mark.text;
        Assert.True(PlayerLoop.Until(() => Mark.text != was, 2));
        return int.Parse(Mark.text);
    }

    [Fact]
    public void ABasketScoresSavesTheRecordRefillsTheTimerAndAnEmptyTimerEndsTheRound()
    {
        PlayerPrefs.SetInt("HighestRecord", 1);
        ShotGame();

        PlayerLoop.Tap(new Vector3(2, -3, 0));
        Assert.True(_ball.GetComponent<Rigidbody2D>().velocity.y > 0);

        Assert.Equal(2, Basket());   // a clean basket
        Assert.Equal(2, PlayerPrefs.GetInt("HighestRecord"));
        Assert.True(Get<bool>(NormalProgress.Instance, "_isStart"));
        PlayerLoop.Seconds(1.6f);
        Assert.Equal(-5, Get<GameObject>(_shot, "_Basket").transform.position.x, 1);   // the next basket on the other side

        var again = Get<Button>(_shot, "_againbtn");
        Assert.True(PlayerLoop.Until(() => again.transform.parent.gameObject.activeSelf, 6));
        PlayerLoop.Seconds(1);
        Assert.Equal("2", Get<Text[]>(_shot, "_record")[1].text);
        again.Click();
        PlayerLoop.Frame();
        Assert.Equal("ShotGame", Scene);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void BasketKindsScoreByStreakAndAPlainBasketEndsIt()
    {
        ShotGame();
        Assert.Equal(2, Basket());                       // clean: streak 1
        Assert.Equal(5, Basket(() =>                     // off the board: streak 2
        {
            var board = Box("board", _ball.transform.position, "Backboard");
            PlayerLoop.Frame();
            Object.Destroy(board);
        }));
        var rb = _ball.GetComponent<Rigidbody2D>();
        rb.bodyType = RigidbodyType2D.Kinematic;         // held up while the time runs out
        _ball.transform.position = new Vector3(0, 3, 0);
        rb.velocity = Vector2.zero;
        Assert.True(PlayerLoop.Until(() => ShotGameBasketball._isSentryball, 5));
        rb.bodyType = RigidbodyType2D.Dynamic;
        Assert.Equal(14, Basket(wait: 0));                      // at the buzzer, clean too: 4 + 5
        var fire = _ball.transform.Find("火").GetComponent<ParticleSystem>();
        Assert.True(fire.isPlaying);
        var streak = Get<Text>(_shot, "_TexiaoMarkUI");
        Assert.True(streak.transform.parent.gameObject.activeSelf);
        Assert.Equal(15, Basket(() =>                    // off the rim: 1 point
        {
            var rim = Box("rim", _ball.transform.position);
            PlayerLoop.Frame();
            Object.Destroy(rim);
        }));
        Assert.False(streak.transform.parent.gameObject.activeSelf);
        Assert.False(fire.isPlaying);
    }

    [Fact]
    public void TheContinueComesOnlyThroughTheAdsCallbackAndOncePerRound()
    {
        ShotGame(watchVideo: true);
        Basket();
        var prompt = Get<GameObject>(WatchVideoContinue.Instance, "_continueUI");
        Assert.True(PlayerLoop.Until(() => prompt.activeSelf, 6));
        Assert.Contains("BeforeReward", AdCalls);
        Get<Button[]>(WatchVideoContinue.Instance, "_continuebtn")[0].Click();
        Assert.Contains("ShowVideoAD", AdCalls);
        PlayerLoop.Seconds(5);
        var again = Get<Button>(_shot, "_againbtn");
        var pause = Get<Button[]>(_shot, "_suspendbtn")[0];
        Assert.True(prompt.activeSelf);
        Assert.False(pause.interactable || again.transform.parent.gameObject.activeSelf);

        WatchVideoContinue.Instance.AfterVideoBasketBall();
        Assert.False(prompt.activeSelf);
        Assert.True(PlayerLoop.Until(() => pause.interactable, 4));   // the timer runs again
        Assert.True(PlayerLoop.Until(() => again.transform.parent.gameObject.activeSelf, 8));
        Assert.False(prompt.activeSelf);                              // no second offer
    }
}
