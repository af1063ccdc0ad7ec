/*
 * Plays the flying scene through a test host: taps, waits, keys and clicks go in as commands, and
 * each test then reads positions, panels, labels, saved prefs and counters. Together they check
 * the start, scoring, the crash, pausing, how obstacles are spawned and removed, the ad after a
 * crash and the choice of costume. FlyThrough steers the player through gaps by predicting how
 * high each tap would lift it. Each test loads scene 1 itself, and where a test needs saved prefs
 * it sets them before that load.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class FlyTests : Play
{
    /// <summary>Taps when a tap would not lift the player into the next gap's top wall, until it
    /// has passed that many gaps.</summary>
    static void FlyThrough(int gaps)
    {
        Transform bob = Scenes.player;
        var body = bob.GetComponent<Rigidbody>();
        TapUntil(() => Text("text") == gaps.ToString(), () =>
        {
            // Score boxes count while their z lies beyond one unit behind the player, so the gap
            // being crossed stays the target until the player is a unit past it; the nearest one
            // ahead by z is chosen, and First throws if there is none.
            Transform gap = Object.FindObjectsOfType<BoxCollider>().Where(c => c.tag == "score" && c.transform.position.z > bob.position.z - 1)
                .OrderBy(c => c.transform.position.z).First().transform;
            // after is the vertical speed that a tap would give: half of a fall, or the climb as
            // it is, plus 6. For example v = -4 gives after = 4, a rise of 16 / 25.6 = 0.625, so
            // the player taps only while its y + 0.625 stays below the gap's y + 1.2.
            float v = body.velocity.y, after = (v < 0 ? v / 2 : v) + 6;
            return bob.position.y + after * after / 25.6f < gap.position.y + 1.2f;
        });
    }

    [Fact]
    public void FliesScoresCrashesAndKeepsTheBest()
    {
        Host.Load(1);
        Transform bob = Scenes.player;
        Do("wait 1");
        // Before the first tap the game stands still with time scale 0, and the player waits at
        // the origin.
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(Vector3.zero, bob.position);
        Assert.True(Panel("startmenu").activeSelf);
        Do("tap", "wait 0.48");
        Assert.False(Panel("startmenu").activeSelf);
        Assert.Equal(3.5f, bob.position.z, 0.2f);
        Assert.True(bob.position.y > 1);
        // The camera trails the player by about 3.1 along z.
        Assert.Equal(bob.position.z - 3.1f, Find<polet>().poscam.position.z, 0.2f);
        Do("wait 0.5");
        float falling = Find<polet>().goose.velocity.y;
        Do("tap");
        // The upper bound is half the fall plus 6; the 0.7 below it leaves room for gravity during
        // the frame of the tap.
        Assert.InRange(Find<polet>().goose.velocity.y, falling / 2 + 6 - 0.7f, falling / 2 + 6);
        FlyThrough(2);
        Do("wait 6");
        Assert.True(Panel("endmenu").activeSelf);
        Assert.Equal("2", Text("text_score_end"));
        // The end panel shows the old best of 0, while the saved best is already the new score of
        // 2.
        Assert.Equal("0", Text("text_score_end_best"));
        Assert.Equal(2, PlayerPrefs.GetInt("best"));
        Assert.True(bob == null);
        Do("click knopki.returnMenu", "wait 0.1");
        Assert.Equal("2", Text("fl_best"));
    }

    [Fact]
    public void SpawnsObstaclesAheadAndRemovesThemBehind()
    {
        Host.Load(1);
        Do("tap", "wait 0.1");
        GameObject[] stones = Object.FindObjectsOfType<udalenie>().Select(u => u.gameObject).ToArray();
        Assert.NotEmpty(stones);
        Assert.All(stones, s => Assert.InRange(s.transform.position.x, -69, -50));
        Desroycube first = Find<Desroycube>();
        // At the start every obstacle lies ahead of the player.
        Assert.All(Object.FindObjectsOfType<Desroycube>(), d => Assert.True(d.transform.position.z > Scenes.player.position.z));
        FlyThrough(5);
        Assert.True(first == null);
        // After five gaps the first obstacle is gone, and none is left more than 30 units behind
        // the player.
        Assert.DoesNotContain(Object.FindObjectsOfType<Desroycube>(), d => d.transform.position.z < Scenes.player.position.z - 30);
        Do("wait 10");
        Assert.All(stones, s => Assert.True(s == null));
    }

    [Fact]
    public void EscapePausesAndTheButtonsResumeRestartOrLeave()
    {
        PlayerPrefs.SetInt("best", 4);
        Host.Load(1);
        Do("key Escape");
        // Escape is ignored until the first tap has started the game.
        Assert.False(Panel("menu").activeSelf); // not before the start
        Do("tap", "wait 0.5", "key Escape");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Panel("menu").activeSelf);
        Assert.Equal("0", Text("text_score_pause"));
        Assert.Equal("4", Text("text_score_pause_best"));
        Vector3 paused = Scenes.player.position;
        // A tap during the pause does not move the player.
        Do("tap", "wait 1");
        Assert.Equal(paused, Scenes.player.position);
        Do("click knopki.pauseDel", "wait 0.5");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Panel("menu").activeSelf);
        Assert.True(Scenes.player.position.z > paused.z + 3);
        Do("click knopki.resTart", "wait 0.1");
        // Restart reloads scene 1 with the player back at the origin, and returnMenu loads scene
        // 0.
        Assert.Equal(1, Application.loadedLevel);
        Assert.Equal(Vector3.zero, Scenes.player.position);
        Do("click knopki.returnMenu");
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void ACrashKeepsTheBestOnlyWhenHigher()
    {
        PlayerPrefs.SetInt("best", 5);
        Host.Load(1);
        Do("tap", "wait 6");
        Assert.True(Panel("endmenu").activeSelf);
        // A crash at score 0 keeps the higher saved best of 5.
        Assert.Equal("5", Text("text_score_end_best"));
        Assert.Equal(5, PlayerPrefs.GetInt("best"));
    }

    [Fact]
    public void OneCrashInThreeShowsAnAdAndDelaysTheEndPanel()
    {
        int ads = 0, crashes = 0;
        for (int seed = 0; seed < 12; seed++)
        {
            Host.Load(1);
            // The seed is set after the load, so it decides the random draws of this crash.
            UnityEngine.Random.InitState(seed);
            Animator anim = Find<polet>().bobanim;
            Do("tap");
            while (!anim.GetBool("end")) Engine.Frame();
            int shown = AdmobVNTIS_Interstitial.shown;
            bool at_once = Panel("endmenu").activeSelf;
            Do("wait 0.7");
            Assert.True(Panel("endmenu").activeSelf);
            // Either the end panel shows at once and no ad is counted, or exactly one ad is
            // counted and the panel appears within 0.7 s.
            Assert.Equal(at_once ? shown : shown + 1, AdmobVNTIS_Interstitial.shown);
            ads += at_once ? 0 : 1;
            crashes++;
        }
        // Over the 12 seeds at least one crash shows an ad and at least one does not.
        Assert.InRange(ads, 1, crashes - 1);
    }

    [Fact]
    public void CostumesFollowTheSlotAndItsBar()
    {
        PlayerPrefs.SetInt("podiumpos", 1);
        PlayerPrefs.SetInt("best", 29);
        Host.Load(1);
        // With slot 1 a best of 29 leaves the default look, and a best of 30 gives batmat and its
        // bar.
        Assert.Null(Find<SkinnedMeshRenderer>().material);
        Assert.False(Find<Zamena_persa>().batplash.activeSelf);

        PlayerPrefs.SetInt("best", 30);
        Host.Load(1);
        Assert.Equal("batmat", Find<SkinnedMeshRenderer>().material.name);
        Assert.True(Find<Zamena_persa>().batplash.activeSelf);

        PlayerPrefs.SetInt("podiumpos", 5);
        PlayerPrefs.SetInt("bestrek", 20);
        Host.Load(1);
        var p = Find<polet>();
        // With slot 5 the threshold is read from bestrek instead, and it gives metallmat and
        // ogni4.
        Assert.Equal("metallmat", Find<SkinnedMeshRenderer>().material.name);
        Assert.True(Find<Zamena_persa>().ogni4.activeSelf);
        Do("tap", "wait 0.2");
        Assert.True(p.ogon1.particleCount + p.ogon2.particleCount > 0);
        Do("wait 1");
        int falling = p.ogon1.particleCount + p.ogon2.particleCount;
        Do("wait 0.3");
        Assert.True(p.goose.velocity.y < 0);
        // While the body falls, the flame particle count stays the same over 0.3 s.
        Assert.Equal(falling, p.ogon1.particleCount + p.ogon2.particleCount);
    }
}
