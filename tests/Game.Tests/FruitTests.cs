/*
 * Drives the fruit sorting and fruit matching scenes through PlayerLoop and checks their outcomes.
 * Sorting and Matching build each scene's objects by hand. Sort and Falling find an item in play
 * and drag it to a chosen basket. Each fact advances time with Frame, Seconds or Until, then
 * asserts on parents, destroyed objects, batch sizes and the clip names recorded by the
 * SoundManager's sources. Rounds counts finished sorting rounds by the 'learnMore' clips on the
 * second effect channel, so round checks depend on that clip being set on the emitter.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class FruitTests : GameTest
{
    /// <summary>
    /// A one-element clip array; its name is what the tests later look for in an AudioSource's
    /// Played list.
    /// </summary>
    static AudioClip[] Clip(string name) => new[] { new AudioClip { name = name } };


    // ---- fruit sorting ----

    /// <summary>The sorting scene: a fruit basket left, a vegetable basket right, the emitter above.</summary>
    static void Sorting(int[] counts)
    {
        MainCamera();
        // The fruit basket sits at x = -4 and the vegetable basket at x = 4, both at y = -3. Sort
        // computes its drop point from these same numbers.
        foreach (var (type, x) in new[] { ("Fruit", -4f), ("Vegetable", 4f) })
        {
            var basket = Box(type + "Basket", new Vector3(x, -3, 0), size: 2);
            // Trigger colliders, so an item reaching a basket is reported as a trigger contact
            // rather than a physical collision.
            basket.GetComponent<BoxCollider2D>().isTrigger = true;
            // BasketType uses the same strings as each item's Type. The first fact expects a
            // correct drop to parent the item under the object named Type + 'Basket'.
            basket.AddComponent<BasketCategory>().BasketType = type;
            new GameObject(type + "DropPos").transform.position = new Vector3(x, -2.5f, 0);
        }
        var go = new GameObject("CategoryObjectEmiter");
        go.transform.position = new Vector3(0, 4, 0);
        var emitter = go.AddComponent<CategoryObjectEmiter>();
        emitter.CategoryObjects = new[] { Produce("Apple", "Fruit"), Produce("Carrot", "Vegetable") };
        // Five intervals and five counts, one per round. counts[i] is how many right-basket drops
        // end round i + 1, which is what the first fact's loop assumes.
        emitter.Intervals = new[] { 0.5f, 0.5f, 0.5f, 0.5f, 0.5f };
        emitter.Counts = counts;
        emitter.ParticleCelebrate = PlayerLoop.Prefab("Celebrate");
        emitter.CountDown = PlayerLoop.Prefab("CountDown");
        emitter.ClipsLetsLearnMore = Clip("learnMore");
    }

    /// <summary>
    /// Items are tagged 'Ingrediant'. The first fact searches that exact tag to check that the
    /// board is empty after each round.
    /// </summary>
    static GameObject Produce(string name, string type) => PlayerLoop.Prefab(name, g =>
    {
        g.tag = "Ingrediant";
        g.transform.position = new Vector3(0, 4, 0);
        g.AddComponent<SpriteRenderer>();
        g.AddComponent<PolygonCollider2D>().isTrigger = true;
        // A zero gravity scale means Rigidbody2D gravity does not pull the item down.
        g.AddComponent<Rigidbody2D>().gravityScale = 0;
        var item = g.AddComponent<FruitDropping>();
        item.Type = type;
        item.ClipsCorrect = Clip("correct");
        item.StarsParticle = new GameObject("Stars");
    });

    /// <summary>
    /// An item counts as falling only while its collider is enabled. A rejected item has its
    /// collider switched off, so it is skipped here; the result is null when no item is in play.
    /// </summary>
    static FruitDropping Falling() => Object.FindObjectsOfType<FruitDropping>().FirstOrDefault(f => f.GetComponent<Collider2D>().enabled);

    /// <summary>Waits for a falling item and drags it into its own basket or the other one.</summary>
    static FruitDropping Sort(bool right)
    {
        // Waits up to 3 seconds for the emitter to put an item in play.
        Assert.True(PlayerLoop.Until(() => Falling() != null, 3));
        var item = Falling();
        // With right true, a Fruit gives true == true and drops at x = -4, while a Vegetable gives
        // false == true and drops at x = 4. right false swaps both targets.
        float x = (item.Type == "Fruit") == right ? -4 : 4;
        PlayerLoop.Drag(item.transform.position, new Vector3(x, -3, 0));
        return item;
    }

    /// <summary>
    /// The first 'learnMore' plays before any round is finished; the wrong-basket fact sees 1 with
    /// no correct drop. After n finished rounds the count is therefore n + 1.
    /// </summary>
    static int Rounds(SoundManager sound) => sound.efxSourceChannel2.Played.Count(c => c == "learnMore");

    [Fact]
    public void SortingEndsEachRoundAfterEnoughRightBasketsAndTheRoundsWrapAfterFive()
    {
        var sound = Sound();
        PlayerLoop.RegisterScene("FruitCategory", () => Sorting(new[] { 2, 1, 1, 1, 1 }));
        // Going through the UI entry loads the registered FruitCategory scene by the next frame.
        new GameObject("UI_ToFruitName").AddComponent<UI_ToFruitName>().GoToFruitCategory();
        PlayerLoop.Frame();
        Assert.Equal("FruitCategory", Scene);

        for (int round = 1; round <= 6; round++)
        {
            // With counts {2,1,1,1,1}, rounds 2 to 5 need one drop each. The sixth round reads
            // counts[0] again and so needs two.
            int needed = round == 1 || round == 6 ? 2 : 1;   // round 6 is round 1 again
            for (int i = 0; i < needed; i++)
            {
                var item = Sort(true);
                // One frame lets the basket's trigger contact run before checking that the item
                // was parented under its basket.
                PlayerLoop.Frame();
                Assert.Equal(item.Type + "Basket", item.transform.parent.name);
            }
            // Allows up to 4 seconds for the round's closing clip. Each round should add exactly
            // one.
            Assert.True(PlayerLoop.Until(() => Rounds(sound) == round + 1, 4));
            Assert.Empty(GameObject.FindGameObjectsWithTag("Ingrediant"));   // the board is cleared
        }
        // 2 + 1 + 1 + 1 + 1 + 2 = 8 right drops, each playing 'correct' once on efxSource.
        Assert.Equal(8, sound.efxSource.Played.Count(c => c == "correct"));
    }

    [Fact]
    public void AnItemDroppedInTheWrongBasketFallsAwayUncounted()
    {
        var sound = Sound();
        Sorting(new[] { 1, 1, 1, 1, 1 });
        var item = Sort(false);
        // A wrong basket disables the item's collider at once, so Falling no longer picks it up.
        Assert.False(item.GetComponent<Collider2D>().enabled);
        // After 2.1 s the rejected item is destroyed, and UnityEngine.Object's == null holds for
        // it. Rounds stays at its initial 1 and no 'correct' has played.
        PlayerLoop.Seconds(2.1f);
        Assert.True(item == null);
        Assert.Equal(1, Rounds(sound));
        Assert.DoesNotContain("correct", sound.efxSource.Played);

        // A later right drop still ends round 1, which shows the wrong drop was not counted toward
        // the round's total of 1.
        Sort(true);
        Assert.True(PlayerLoop.Until(() => Rounds(sound) == 2, 4));
    }

    // ---- fruit matching ----

    static readonly string[] Fruits = { "Apple", "Banana", "Cherry", "Grape", "Lemon", "Mango", "Peach", "Pear" };

    /// <summary>
    /// Creates n empty position markers 2 units apart from x = -7. For n = 8 they span x = -7 to 7.
    /// </summary>
    static GameObject[] Row(int n, float y) =>
        Enumerable.Range(0, n).Select(i => { var g = new GameObject("pos"); g.transform.position = new Vector3(-7 + 2 * i, y, 0); return g; }).ToArray();

    /// <summary>The matching scene: card places above, item places below, for each batch size.</summary>
    static void Matching()
    {
        MainCamera();
        // The manager gets a card row at y = 2 and an item row at y = -3 for each batch size 1, 2,
        // 3, 4, 6 and 8.
        var m = new GameObject("MatchCardManager").AddComponent<MatchCardManager>();
        m.OneCardsPos = Row(1, 2); m.OneObjectsPos = Row(1, -3);
        m.TwoCardsPos = Row(2, 2); m.TwoObjectsPos = Row(2, -3);
        m.ThreeCardsPos = Row(3, 2); m.ThreeObjectsPos = Row(3, -3);
        m.FourCardsPos = Row(4, 2); m.FourObjectsPos = Row(4, -3);
        m.SixCardsPos = Row(6, 2); m.SixObjectsPos = Row(6, -3);
        m.EightCardsPos = Row(8, 2); m.EightObjectsPos = Row(8, -3);
        // One card prefab per fruit, each tagged 'Finish' with a 1.5 by 1.5 trigger box. A card's
        // ObjectName pairs it with the item of the same name.
        m.CardList = Fruits.Select(f => PlayerLoop.Prefab("Card" + f, g =>
        {
            g.tag = "Finish";
            var c = g.AddComponent<BoxCollider2D>();
            c.size = new Vector2(1.5f, 1.5f);
            c.isTrigger = true;
            var card = g.AddComponent<MatchCard>();
            card.ObjectName = f;
            card.MatchCardText = Child(g, "text");
            // The card text starts hidden. The first matching fact expects it enabled once the
            // card is completed, and the picture's sprite swapped to SpriteColored.
            card.MatchCardText.AddComponent<SpriteRenderer>().enabled = false;
            card.MatchCardPic = Child(g, "pic");
            card.MatchCardPic.AddComponent<SpriteRenderer>();
            card.SpriteColored = new Sprite { name = "colored" };
            card.ParticleComplete = new GameObject("Sparkle");
        })).ToArray();
        m.ObjectList = Fruits.Select(f => PlayerLoop.Prefab(f, g =>
        {
            g.tag = "Ingrediant";
            g.AddComponent<BoxCollider2D>();
            g.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
            var item = g.AddComponent<MatchObject>();
            item.ObjectName = f;
            // The clip played on channel 2 when an item is dropped on a card of another name.
            item.ClipsWrong = Clip("wrong");
        })).ToArray();
        m.ParticleCelebration = PlayerLoop.Prefab("Petals");
        m.ClipCheers = Clip("cheers");
        m.ClipLetsLearnMore = Clip("learnMore");
    }

    [Fact]
    public void EachItemDroppedOnItsCardCompletesItAndAFullBatchBringsTheNext()
    {
        var sound = Sound();
        PlayerLoop.RegisterScene("FruitMatch", Matching);
        new GameObject("UI_ToFruitName").AddComponent<UI_ToFruitName>().GoToFruitMatch();
        // One second after entering, the first batch holds two cards and two items whose names
        // match one to one.
        PlayerLoop.Seconds(1);
        Assert.Equal("FruitMatch", Scene);
        var cards = Object.FindObjectsOfType<MatchCard>();
        var items = Object.FindObjectsOfType<MatchObject>();
        Assert.Equal(2, cards.Length);
        Assert.Equal(cards.Select(c => c.ObjectName).OrderBy(n => n), items.Select(i => i.ObjectName).OrderBy(n => n));

        // Item 0 is dropped on a card of another name, so it is expected back at its starting
        // position with 'wrong' played.
        var home = items[0].transform.position;
        PlayerLoop.Drag(home, cards.First(c => c.ObjectName != items[0].ObjectName).transform.position);
        Assert.Equal(home, items[0].transform.position);      // another card: back home
        Assert.Contains("wrong", sound.efxSourceChannel2.Played);

        // Once every item is on its own card, the next frame shows the items destroyed and each
        // card with its text and colored sprite.
        foreach (var item in items)
            PlayerLoop.Drag(item.transform.position, cards.First(c => c.ObjectName == item.ObjectName).transform.position);
        PlayerLoop.Frame();
        Assert.All(items, i => Assert.True(i == null));
        Assert.All(cards, c => Assert.True(c.MatchCardText.GetComponent<SpriteRenderer>().enabled));
        Assert.All(cards, c => Assert.Equal("colored", c.MatchCardPic.GetComponent<SpriteRenderer>().sprite.name));

        // About 1.1 s later the cards are gone and 'cheers' has played. Three more seconds bring
        // the next batch of three.
        PlayerLoop.Seconds(1.1f);
        Assert.All(cards, c => Assert.True(c == null));
        Assert.Contains("cheers", sound.efxSourceChannel2.Played);
        PlayerLoop.Seconds(3);
        Assert.Equal(3, Object.FindObjectsOfType<MatchCard>().Length);
    }

    [Fact]
    public void BatchesGrowFromTwoToEightThenStayAtFour()
    {
        Sound();
        Matching();
        var batches = new List<string>();
        // Each of the ten batches waits 3 s to appear and is recorded as 'count x scale'. It is
        // then completed by posting MatchCardManager_Correct for each card and destroying the
        // items by hand, followed by a 3.1 s wait.
        for (int b = 0; b < 10; b++)
        {
            PlayerLoop.Seconds(3);
            var cards = Object.FindObjectsOfType<MatchCard>();
            batches.Add(cards.Length + "x" + cards[0].transform.localScale.x);
            foreach (var card in cards)
                NotificationCenter.DefaultCenter().PostNotification(card, "MatchCardManager_Correct");
            foreach (var item in Object.FindObjectsOfType<MatchObject>()) Object.Destroy(item.gameObject);   // matched items go
            PlayerLoop.Seconds(3.1f);
        }
        // Sizes run 2, 3, 3, 4, 4, 6, 6, 8, 8, and the tenth batch falls back to 4. Batches of six
        // and eight are drawn at scale 0.8, the rest at 1.
        Assert.Equal(new[] { "2x1", "3x1", "3x1", "4x1", "4x1", "6x0.8", "6x0.8", "8x0.8", "8x0.8", "4x1" }, batches);
    }
}
