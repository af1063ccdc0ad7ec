/*
 * Drives the menu scene, level 0, checking what it reads from PlayerPrefs and what its buttons do.
 * The checks cover best scores and star positions, the field of view taken from the screen's
 * shape, camera turns, and mode buttons that move the camera before a delayed level load. They
 * also cover the six-slot podium and its saved choice, the costume locks and the store buttons'
 * output. Buttons are pressed with a click command naming a script and method, sometimes with a
 * bool argument, and timed waits pin down when each effect appears.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void ShowsEachBestAndPlacesTheStarsByTheirBands()
    {
        PlayerPrefs.SetInt("bestj", 12);
        PlayerPrefs.SetInt("bests", 15);
        PlayerPrefs.SetInt("bestgs", 4);
        PlayerPrefs.SetInt("bestz", 49);
        PlayerPrefs.SetInt("bestrek", 16);
        PlayerPrefs.SetInt("bestr", -1);
        Host.Load(0);
        var c = Find<perenos_cameri>();
        Assert.Equal("12", Text("jm_best"));
        Assert.Equal("4", Text("gs_best"));
        Assert.Equal("0", Text("fl_best"));
        Assert.Equal(new[] { 0f, 150, 250, 200, 200 }, new[] { c.zv_fly, c.zv_jum, c.zv_spy, c.zv_zig, c.zv_rek }.Select(s => s.anchoredPosition.x));
        Assert.Equal(0, c.zv_run.anchoredPosition.x); // a negative best matches no band
    }

    [Theory]
    [InlineData(1024, 768, 71)]
    [InlineData(1600, 1000, 65)]
    [InlineData(1920, 1080, 60)]
    public void FieldOfViewFollowsTheScreensShape(int width, int height, float fieldOfView)
    {
        // A new launch: the shape is measured at the menu's first start only.
        typeof(perenos_cameri).GetField("coeficientDiagonali", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, -100f);
        (Screen.width, Screen.height) = (width, height);
        // The screen is read during the load, so the size is set just before it and put back to
        // 1920 by 1080 right after for later tests: 1024 by 768 gives 71 degrees, 1920 by 1080
        // gives 60.
        Host.Load(0);
        (Screen.width, Screen.height) = (1920, 1080);
        Assert.Equal(fieldOfView, Find<Camera>().fieldOfView);
    }

    [Fact]
    public void CamVlevoTurnsTheCameraAndSwapsTheSideButtons()
    {
        Host.Load(0);
        // True turns the camera to yaw 249 within a second and swaps the left button for the
        // right; false turns it back to 290 and swaps them back.
        Do("click perenos_cameri.CamVlevo true", "wait 1");
        Assert.Equal(249, Find<Camera>().transform.eulerAngles.y, 1);
        Assert.True(Panel("pravoBtn").activeSelf);
        Assert.False(Panel("levoBtn").activeSelf);
        Do("click perenos_cameri.CamVlevo false", "wait 1");
        Assert.Equal(290, Find<Camera>().transform.eulerAngles.y, 1);
        Assert.True(Panel("levoBtn").activeSelf);
        Assert.False(Panel("pravoBtn").activeSelf);
    }

    [Theory]
    [InlineData("GoFly", 1)]
    [InlineData("GoJump", 2)]
    [InlineData("GoRun", 3)]
    [InlineData("GoSpy", 4)]
    [InlineData("GoZig", 6)]
    [InlineData("GoRek", 7)]
    public void EachModeButtonMovesTheCameraAndLoadsItsLevel(string button, int level)
    {
        Host.Load(0);
        Vector3 start = Find<Camera>().transform.position;
        // After 1 s every _btn panel is hidden and the camera has moved, while the Loads panel is
        // still off.
        Do("click perenos_cameri." + button, "wait 1");
        Assert.DoesNotContain(Scenes.panels, p => p.name.EndsWith("_btn") && p.activeSelf);
        Assert.NotEqual(start, Find<Camera>().transform.position);
        Assert.False(Panel("Loads").activeSelf);
        // Between 1 and 1.35 s the Loads panel appears with level 0 still loaded; by 1.55 s the
        // mode's level has replaced it.
        Do("wait 0.35");
        Assert.True(Panel("Loads").activeSelf);
        Assert.Equal(0, Application.loadedLevel);
        Do("wait 0.2");
        Assert.Equal(level, Application.loadedLevel);
    }

    [Theory]
    [InlineData("perenos_cameri.GoGS", 5)]
    [InlineData("menu.Startlvl", 1)]
    [InlineData("knopki.startGame", 1)]
    [InlineData("knopki.startGameLVL2", 2)]
    public void TheOtherButtonsLoadTheirLevelAtOnce(string button, int level)
    {
        Host.Load(0);
        // These load their level within the click itself, with no wait.
        Do("click " + button);
        Assert.Equal(level, Application.loadedLevel);
    }

    [Fact]
    public void ThePodiumStepsThroughSixSlotsAndKeepsTheChoice()
    {
        PlayerPrefs.SetInt("podiumpos", 4);
        Host.Load(0);
        var v = Find<menu_vibor_persa>();
        // The saved slot 4 shows as the New Bool flag on animator 4.
        Assert.True(v.menuanim[4].GetBool("New Bool"));
        // Stepping up from 4 saves 5; at slot 5 every metall_ogon flame is on and the podium ends
        // at Euler (270, 547, 0).
        Do("click menu_vibor_persa.PlusPodium true", "wait 3");
        Assert.Equal(5, PlayerPrefs.GetInt("podiumpos"));
        Assert.True(v.metall_ogon.All(f => f.activeSelf));
        Assert.True(Quaternion.Angle(v.podium.rotation, Quaternion.Euler(270, 547, 0)) < 0.1f);
        // Stepping up from 5 wraps to 0, leaving only animator 0 flagged and every flame off.
        Do("click menu_vibor_persa.PlusPodium true");
        Assert.Equal(0, PlayerPrefs.GetInt("podiumpos"));
        Assert.Equal(new[] { true, false, false, false, false, false }, v.menuanim.Select(a => a.GetBool("New Bool")));
        Assert.DoesNotContain(v.metall_ogon, f => f.activeSelf);
        // Stepping down from 0 wraps to 5.
        Do("click menu_vibor_persa.PlusPodium false");
        Assert.Equal(5, PlayerPrefs.GetInt("podiumpos"));

        // A fresh load restores slot 5 from podiumpos, its flame included.
        Host.Load(0);
        Assert.True(Find<menu_vibor_persa>().menuanim[5].GetBool("New Bool"));
        Assert.True(Find<menu_vibor_persa>().metall_ogon[0].activeSelf);
    }

    [Fact]
    public void EachLockHidesOnceItsBestPassesItsBar()
    {
        foreach (var (key, best) in new[] { ("bestj", 30), ("best", 29), ("bestr", 30), ("bests", 15), ("bestrek", 19) })
            PlayerPrefs.SetInt(key, best);
        Host.Load(0);
        // With these bests the bat and metall locks stay visible and the other three are hidden.
        Assert.Equal(new[] { false, true, false, false, true },
            new[] { "hipster_ochki", "bat_ochki", "super_ochki", "spider_ochki", "metall_ochki" }.Select(o => Panel(o).activeSelf));
    }

    [Fact]
    public void TheStoreButtonsOpenTheirAddresses()
    {
        Host.Load(0);
        // Console output is captured around the two clicks, each of which writes an open line with
        // its address, and restored before the assert.
        var output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        Do("click EpicLabyrinth.Recomender", "click knopki.ReclamVideo");
        Console.SetOut(console);
        Assert.Equal("open market://details?id=com.example.labyrinth\nopen market://details?id=its.VellaLix.QuadSquad\n", output.ToString());
    }
}
