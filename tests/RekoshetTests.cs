/*
 * Plays the wall-bounce scene, level 7, driving the Rekoshet script's goose body with taps and
 * direct position changes. The first test checks the generated column tower, a bounce off a wall,
 * jumps, the pause and a full run to the end menu played by TapUntil. The other tests isolate the
 * wall turn's 0.3 s lockout, the bounce animation's half-second rule and the metal costume's
 * flames.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class RekoshetTests : Play
{
    [Fact]
    public void BouncesUpBetweenTheWallsScoresAndCrashes()
    {
        Host.Load(7);
        Rekoshet r = Find<Rekoshet>();
        Transform[] columns = Object.FindObjectsOfType<Transform>().Where(t => t.name.StartsWith("stolb")).ToArray();
        Assert.Equal(100, columns.Length);
        for (int i = 0; i < 100; i++)
        {
            // Columns stand 12 apart from y -1 and are numbered from 1; the prefab changes every
            // five, so index 7 is stolb2 and index 15 onward stolb4.
            Assert.Equal(new Vector3(-1.5f, -1 + 12 * i, 0), columns[i].position);
            Assert.Equal((i + 1).ToString(), columns[i].GetChild(0).GetChild(0).GetChild(0).GetComponent<Text>().text);
            Assert.Equal("stolb" + (i < 5 ? 1 : i < 10 ? 2 : i < 15 ? 3 : 4) + "(Clone)", columns[i].name);
        }
        // The scene sets gravity to -20 over the -9.81 Play's constructor leaves.
        Assert.Equal(-20, Physics.gravity.y);
        Do("wait 0.5");
        // Time stays frozen until the first tap.
        Assert.Equal(0, Time.timeScale);
        Do("tap", "wait 0.05");
        Assert.False(Panel("startmenu").activeSelf);
        Assert.True(r.goose.velocity.y > 10 && r.goose.velocity.z > 5);
        while (r.goose.velocity.z > 0) Engine.Frame();
        // The wall turned the player to 270 and sent it back at -5.1, that is -0.85 times 6.
        Assert.Equal(270, r.transform.eulerAngles.y, 1);
        Assert.Equal(-0.85f * 6, r.goose.velocity.z, 1);
        Do("tap", "wait 0.05");
        // A tap pushes it faster away from the wall.
        Assert.True(r.goose.velocity.z < -5.1f);
        Do("key Escape");
        float rising = r.goose.velocity.y;
        Do("tap", "click knopki.pauseDel", "wait 0.05"); // the touch on the button is no jump
        Assert.True(r.goose.velocity.y < rising);

        float camera = r.poscam.position.y;
        // Taps only while falling, until the end menu shows.
        TapUntil(() => Panel("endmenu").activeSelf, () => r.goose.velocity.y < 0);
        Assert.True(r.poscam.position.y > camera + 5);
        // Passed score colliders are disabled and their numbers recoloured; their count is the
        // final score and the new bestrek.
        BoxCollider[] scored = Object.FindObjectsOfType<BoxCollider>().Where(b => b.tag == "score" && !b.enabled).ToArray();
        Assert.NotEmpty(scored);
        Assert.All(scored, s => Assert.NotEqual(Color.white, s.transform.GetChild(0).GetChild(0).GetComponent<Text>().color));
        Assert.Equal(scored.Length.ToString(), Text("text_score_end"));
        Assert.Equal(scored.Length, PlayerPrefs.GetInt("bestrek"));
        camera = r.poscam.position.y;
        Do("wait 1");
        // The camera stops once the run ends, and 2 s later the Rekoshet object is destroyed.
        Assert.Equal(camera, r.poscam.position.y);
        Do("wait 2");
        Assert.True(r == null);
    }

    [Fact]
    public void AWallTurnsThePlayerAtMostOnceIn0_3Seconds()
    {
        Host.Load(7);
        Rekoshet r = Find<Rekoshet>();
        Do("tap", "wait 0.05");
        // Touch drops the goose at rest against the wall at z 1.65, or in the middle at 0, for
        // 0.05 s.
        void Touch(float z)
        {
            r.goose.position = new Vector3(-1.5f, 1, z);
            r.goose.velocity = Vector3.zero;
            Do("wait 0.05");
        }
        Touch(1.65f);
        Assert.Equal(270, r.transform.eulerAngles.y, 1);
        Touch(0);
        // Back at the wall 0.1 s after turning, it keeps 270.
        Touch(1.65f);
        Assert.Equal(270, r.transform.eulerAngles.y, 1);
        Touch(0);
        Do("wait 0.3");
        // After 0.3 s more, the next touch turns it to 90.
        Touch(1.65f);
        Assert.Equal(90, r.transform.eulerAngles.y, 1);
    }

    [Fact]
    public void ABounceAnimationPlaysNearAWallOnlyAfterHalfASecondAway()
    {
        Host.Load(7);
        Rekoshet r = Find<Rekoshet>();
        Do("tap");
        // Parks the goose at z for the given seconds, reports whether any bounce flag rose, and
        // clears the flags for the next call.
        bool Played(float z, float seconds)
        {
            r.goose.position = new Vector3(-1.5f, 6, z);
            r.goose.velocity = Vector3.zero;
            Do("wait " + seconds);
            string[] bounces = { "ostkok1", "ostkok2", "ostkok3" };
            bool played = bounces.Any(r.bobanim.GetBool);
            foreach (string b in bounces) r.bobanim.SetBool(b, false);
            return played;
        }
        // Near the wall at once plays; staying 0.5 s does not; away 0.3 s then back does not; away
        // 0.6 s then back plays again.
        Assert.True(Played(1.2f, 0.05f));
        Assert.False(Played(1.2f, 0.5f));
        Assert.False(Played(0, 0.3f));
        Assert.False(Played(1.2f, 0.05f));
        Assert.False(Played(0, 0.6f));
        Assert.True(Played(1.2f, 0.05f));
    }

    [Fact]
    public void EscapePausesAndTheMetalCostumeFlamesOnlyWhileRising()
    {
        PlayerPrefs.SetInt("podiumpos", 5);
        PlayerPrefs.SetInt("bestrek", 20);
        Host.Load(7);
        Rekoshet r = Find<Rekoshet>();
        Do("tap", "wait 0.2");
        Assert.True(r.ogon1.particleCount + r.ogon2.particleCount > 0);
        Do("wait 0.55");
        // 0.75 s after the tap the goose is no longer rising, and the flame count stays the same
        // through the pause.
        int count = r.ogon1.particleCount + r.ogon2.particleCount;
        Assert.True(r.goose.velocity.y < 1);
        Do("key Escape");
        Assert.Equal(count, r.ogon1.particleCount + r.ogon2.particleCount);
        Assert.Equal(0, Time.timeScale);
        // The pause menu shows bestrek as the best.
        Assert.Equal("20", Text("text_score_pause_best"));
    }
}
