/*
 * Plays the web-swing scene, level 4, holding and releasing the mouse through Input.mouseHeld and
 * hold commands. Rope reads the web's LineRenderer, whose points are the anchor and the spider,
 * and which is parked at (-10, 0, 0) while no web is out. The tests check a run to the end menu,
 * the pull in each distance band and the ledges laid along z with their numbers and difficulty.
 * They also check the pause with the metal costume.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class SpiderTests : Play
{
    static LineRenderer Rope => GameObject.Find("pautinka_belaya").GetComponent<LineRenderer>();

    [Fact]
    public void SwingsOnTheWebScoresAndFalls()
    {
        Host.Load(4);
        Spider s = Find<Spider>();
        Do("wait 0.5");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Panel("startmenu").activeSelf);
        // Holding the mouse starts time and casts the web to the anchor at (0, 9.5, 3).
        Input.mouseHeld = true;
        Do("wait 0.5");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Panel("startmenu").activeSelf);
        Assert.Equal(new Vector3(0, 9.5f, 3), Rope.GetPosition(0));
        Assert.Equal(s.transform.position.z, Rope.GetPosition(1).z);
        Assert.True(s.bobanim.GetBool("lev"));
        Assert.True(s.transform.position.y > 5 && s.transform.position.z > 1);
        // Releasing parks the rope's far end.
        Do("hold 0");
        Assert.Equal(new Vector3(-10, 0, 0), Rope.GetPosition(1));
        // After four 0.7 s holds the ledge numbered 1 has changed colour.
        for (int i = 0; i < 4; i++) Do("hold 0.7");
        Text number = Object.FindObjectsOfType<Text>().First(t => t.name == "number" && t.text == "1");
        Assert.NotEqual(Color.white, number.color);
        Do("wait 3");
        Assert.True(Panel("endmenu").activeSelf);
        // After the fall the body has no constraints left, and the score of 1 is saved as bests.
        Assert.Equal(RigidbodyConstraints.None, s.bob.constraints);
        Assert.Equal("1", Text("text_score_end"));
        Assert.Equal(1, PlayerPrefs.GetInt("bests"));
        // A tap after the end casts no web.
        Do("tap");
        Assert.Equal(new Vector3(-10, 0, 0), Rope.GetPosition(0));
        Do("wait 3");
        Assert.True(s == null);
    }

    [Fact]
    public void ThePullFollowsTheDistanceBandsAndTheAnchor()
    {
        Host.Load(4);
        Spider s = Find<Spider>();
        Do("tap");
        Input.mouseHeld = true;
        Engine.Frame();
        Assert.True(s.bobanim.GetBool("pra"));
        // Each pair is a height below the anchor and its pull; after one frame the upward speed is
        // that pull over 2.5, so 4.5 below gives 13 / 2.5 = 5.2, and from 7.5 down the pull stays
        // 10.
        foreach (var (below, force) in new[] { (2.5f, 15), (3.5f, 14), (4.5f, 13), (5.5f, 12), (6.5f, 11), (7.5f, 10), (9f, 10) })
        {
            s.bob.position = new Vector3(0, 9.5f - below, 3 - 0.01f);
            Engine.Frame();
            Assert.Equal(force / 2.5f, s.bob.velocity.y, 3);
        }
        float behind = s.bob.velocity.z;
        // Ahead of the anchor in z, the pull slows the forward speed.
        s.bob.position = new Vector3(0, 6, 4);
        Engine.Frame();
        Assert.True(s.bob.velocity.z < behind);
        float rising = s.bob.velocity.y;
        Input.mouseHeld = false;
        // Letting go halves the upward speed, less up to 0.2 for one frame's fall.
        Engine.Frame();
        Assert.InRange(s.bob.velocity.y, rising / 2 - 0.2f, rising / 2);
        // Nothing above: the tap keeps the last point, and the rope stays hidden.
        s.bob.position = new Vector3(9, 0, 0);
        Input.mouseHeld = true;
        Engine.Frame();
        Input.mouseHeld = false;
        Assert.Equal(new Vector3(-10, 0, 0), Rope.GetPosition(0));
    }

    [Fact]
    public void BlocksComeEveryThirtyUnitsHarderWithTheCount()
    {
        Host.Load(4);
        // With the spider moved to z 600 and 0.5 s passed, the ledges are read in z order.
        Find<Spider>().bob.position = new Vector3(0, 4, 600);
        Do("wait 0.5");
        string[] kinds = Object.FindObjectsOfType<Transform>().Where(t => t.name.EndsWith("(Clone)"))
            .OrderBy(t => t.position.z).Select(t => t.name.Replace("ledge_", "").Replace("(Clone)", "")).ToArray();
        Transform[] blocks = Object.FindObjectsOfType<Transform>().Where(t => t.name.EndsWith("(Clone)")).OrderBy(t => t.position.z).ToArray();
        Assert.Equal(Enumerable.Range(0, blocks.Length).Select(i => i.ToString()), blocks.Select(b => b.GetChild(0).GetChild(0).GetComponent<Text>().text));
        // Ledge i is numbered i and stands at z 30i - 15: -15, 15, 45 and on.
        Assert.Equal(Enumerable.Range(-1, blocks.Length).Select(i => i * 30f + 15), blocks.Select(b => b.position.z));
        // The first two are start and the next five easy; the five after are easy or medium, and a
        // high one appears later.
        Assert.Equal(new[] { "start", "start", "easy", "easy", "easy", "easy", "easy" }, kinds.Take(7));
        Assert.All(kinds.Skip(7).Take(5), k => Assert.Contains(k, new[] { "easy", "medium" }));
        Assert.Contains("high", kinds.Skip(12));
        // Hitches of a quarter second, past the spikes' windows, still start every spike.
        w32_anima[] spikes = Object.FindObjectsOfType<w32_anima>();
        Do("tap");
        Engine.Frame(0.25f);
        Engine.Frame(0.25f);
        // Every spike object's children 1 to 5 have their animators enabled.
        Assert.All(spikes, w => Assert.All(Enumerable.Range(1, 5), i => Assert.True(w.transform.GetChild(i).GetComponent<Animator>().enabled)));
    }

    [Fact]
    public void EscapePausesAndTheMetalCostumeFlamesOnlyWhileRising()
    {
        // Slot 5 puts on the flame costume, and bests 3 is the best the pause shows.
        PlayerPrefs.SetInt("podiumpos", 5);
        PlayerPrefs.SetInt("bestrek", 20);
        PlayerPrefs.SetInt("bests", 3);
        Host.Load(4);
        Spider s = Find<Spider>();
        Do("tap", "hold 0.3");
        // Both flames emit while the web pulls up.
        Assert.True(s.ogon1.particleCount > 0 && s.ogon2.particleCount > 0);
        Do("wait 0.5");
        int count = s.ogon1.particleCount;
        Do("wait 0.3");
        // 0.5 s after the hold ends, the flame count holds steady.
        Assert.Equal(count, s.ogon1.particleCount);
        Do("key Escape");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("3", Text("text_score_pause_best"));
        // The pause shows the current score of 0.
        Assert.Equal("0", Text("text_score_pause"));
        Vector3 velocity = s.bob.velocity;
        Do("tap"); // on the pause menu's buttons: no web
        Assert.Equal(velocity, s.bob.velocity);
    }
}
