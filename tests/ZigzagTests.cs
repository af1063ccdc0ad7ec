/*
 * Plays the zigzag scene, level 6: checks the 300 generated floor tiles and the runner's start,
 * then a run steered by TapUntil to a score of 3 and its fall to the end menu, then the pause.
 * Each tile's position is checked against a step table indexed by the previous tile's name.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class ZigzagTests : Play
{
    [Fact]
    public void RunsTheZigzagScoresAndFallsOff()
    {
        var steps = new[] { (1, 4), (2, 3), (2, 5), (2, 3), (3, 7), (6, 2), (1, 7), (1, 2) };
        Host.Load(6);
        Transform[] tiles = Object.FindObjectsOfType<Transform>().Where(t => t.name.StartsWith("cube")).ToArray();
        Assert.Equal(300, tiles.Length);
        Assert.Equal(new Vector3(-3, 0, 4), tiles[0].position);
        for (int i = 1; i < 300; i++)
        {
            // The fifth character of the previous tile's name picks the step, and the next tile
            // lies dx lower in x and dz higher in z: a name starting cube3 puts it 2 back in x and
            // 3 on in z.
            var (dx, dz) = steps[tiles[i - 1].name[4] - '0'];
            Assert.Equal(tiles[i - 1].position + new Vector3(-dx, 0, dz), tiles[i].position);
        }
        Do("wait 0.5");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Panel("startmenu").activeSelf);
        Do("tap", "wait 0.5");
        Assert.False(Panel("startmenu").activeSelf);
        Assert.Equal(90, Scenes.player.eulerAngles.y, 1);
        Assert.Equal(0, Scenes.player.position.x);
        // After the tap the runner faces 90 and covers 5.5 a second along z, 2.75 in 0.5 s, with
        // the camera 1.23 behind.
        Assert.Equal(5.5f * 0.5f, Scenes.player.position.z, 0.1f);
        Assert.Equal(Scenes.player.position.z - 1.23f, Find<GoZigzag>().cam.position.z, 1);
        // Taps where the floor ends ahead of the runner.
        Transform runner = Scenes.player;
        // At yaw 90 the offset (-0.6, 0.5, 0) becomes 0.6 along +z and 0.5 up, so the 1-unit ray
        // down tests the floor just ahead.
        TapUntil(() => Text("text") == "3", () => !Physics.Raycast(runner.position + runner.rotation * new Vector3(-0.6f, 0.5f, 0), Vector3.down, 1));
        Do("wait 2");
        Assert.True(Panel("endmenu").activeSelf);
        Assert.Equal("3", Text("text_score_end"));
        // Score 3 is saved as bestz, and the runner stops with its script disabled.
        Assert.Equal(3, PlayerPrefs.GetInt("bestz"));
        Assert.True(Find<GoZigzag>().anim.GetBool("stoit"));
        Assert.False(Find<GoZigzag>().enabled);
    }

    [Fact]
    public void EscapePausesAndPauseDelResumes()
    {
        PlayerPrefs.SetInt("bestz", 8);
        Host.Load(6);
        Do("tap", "wait 0.2", "key Escape");
        Assert.True(Panel("menu").activeSelf);
        Assert.Equal("8", Text("text_score_pause_best"));
        Vector3 paused = Scenes.player.position;
        Do("wait 0.5");
        Assert.Equal(paused, Scenes.player.position);
        // The touch that presses the button does not turn the runner.
        Do("tap", "click knopki.pauseDel", "wait 0.2");
        Assert.False(Panel("menu").activeSelf);
        Assert.Equal(90, Scenes.player.eulerAngles.y, 1);
        // Resumed, it still faces 90 and covers more than 1 in 0.2 s, 1.1 at 5.5 a second.
        Assert.True(Scenes.player.position.z > paused.z + 1);
    }
}
