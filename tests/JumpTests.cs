/*
 * Plays the jump scene, level 2, through Play's typed commands. It checks the tower of numbered
 * blocks, steering, jumping, block scripts switched by height, the rising telik and its cannon,
 * the ad count and the pause menu. Block finds blocks by their numeric names, Start loads the
 * level and taps past the start menu, and Steer drives Input.horizontal frame by frame. Each test
 * begins from the state Play's constructor resets, including the random seed of 7.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class JumpTests : Play
{
    /// <summary>
    /// GameObject.Find matches by name, so Block(i) returns the block named i and throws a
    /// NullReferenceException when none exists.
    /// </summary>
    static Transform Block(int i) => GameObject.Find(i.ToString()).transform;

    static void Start()
    {
        // The tap and 0.1 s wait leave the telik, bloki and jump scripts running when the test
        // continues.
        Host.Load(2);
        Do("tap", "wait 0.1");
    }

    /// <summary>Holds the axis until the player stands at z.</summary>
    static void Steer(float z)
    {
        // Points the axis toward z, then runs frames while the gap times the axis stays positive,
        // that is while the player is still short of z; the last frame may carry it a little past.
        // Example: from 0 toward -2.5 the axis is -1 and frames run while z is above -2.5; a z
        // equal to the position ends the loop at once.
        Input.horizontal = z > Scenes.player.position.z ? 1 : -1;
        while (Mathf.Clamp(z - Scenes.player.position.z, -0.06f, 0.06f) * Input.horizontal > 0) Engine.Frame();
        // Releasing the axis keeps later commands from moving the player on.
        Input.horizontal = 0;
    }

    [Fact]
    public void ClimbsScoresAndCrashesIntoTheRisingTelik()
    {
        Host.Load(2);
        // Before the first tap the telik script stays disabled.
        Assert.False(Find<telik>().enabled);
        Do("tap", "wait 0.1");
        Assert.True(Find<telik>().enabled && Find<bloki>().enabled && Find<jump>().enabled);
        Assert.False(Panel("startmenu").activeSelf);
        // Blocks stand 3 apart from y -1: block 328 sits at -1 + 984 = 983, and with no block 329
        // the tower runs from 0 to 328.
        Assert.Equal(-1 + 3 * 328, Block(328).position.y);
        Assert.Null(GameObject.Find("329"));
        Assert.All(Enumerable.Range(0, 4), i => Assert.Contains(Block(i).tag, new[] { "b4", "b5" }));

        // Beside the platform above, then up through its level.
        float platform = Block(1).GetChild(0).position.z;
        // Targets 1.6 from block 1's platform on the side nearer z 0: a platform at 1 gives -0.6,
        // one at -1 gives 0.6.
        Steer(platform >= 0 ? platform - 1.6f : platform + 1.6f);
        Do("tap", "wait 0.3");
        Assert.True(Scenes.player.position.y > 0.5f);
        Do("wait 1");
        // Passing block 1's level scores the first point within that second.
        Assert.Equal("1", Text("text_score"));

        // Both are kept before the crash: the player's transform is then destroyed, which Unity's
        // overloaded == reports as null, while its first child survives.
        Transform bob = Scenes.player, model = bob.GetChild(0);
        Do("wait 15");
        Assert.True(Panel("endmenu").activeSelf);
        Assert.Equal(Text("text_score"), Text("text_score_end"));
        // The end score is also stored as the best under bestj.
        Assert.Equal(Text("text_score"), PlayerPrefs.GetInt("bestj").ToString());
        Assert.True(bob == null);
        Assert.True(model != null);
        float y = Find<telik>().transform.position.y;
        Do("wait 1");
        // The telik keeps climbing after the crash.
        Assert.True(Find<telik>().transform.position.y > y);
    }

    [Fact]
    public void SteeringKeepsWithinTheTowerAndStopsAtAWall()
    {
        Start();
        // Holding right for 2 s ends at z 2.9, facing 90 degrees.
        Do("axis 1", "wait 2");
        Assert.Equal(2.9f, Scenes.player.position.z, 3);
        Assert.Equal(90, Find<jump>().Bob_povorot.eulerAngles.y, 1);
        Do("axis 0", "tilt -0.4", "wait 0.5");
        // Tilt moves the player with the axis released: 0.5 s is 30 frames at the 60 per second
        // TapUntil counts on, 0.1 each, taking z from 2.9 to -0.1.
        Assert.Equal(2.9f - 30 * 0.1f, Scenes.player.position.z, 2);
        Do("tilt 0");
        Steer(0);
        var wall = new GameObject("wall");
        // A default 1-unit box centred at z 1 spans z 0.5 to 1.5 at the player's height, so
        // pushing right from 0 stops within 0.15.
        wall.transform.position = new Vector3(2.5f, Scenes.player.position.y + 0.5f, 1);
        wall.AddComponent<BoxCollider>();
        Do("axis 1", "wait 1");
        Assert.InRange(Scenes.player.position.z, 0, 0.15f);
        Do("axis -1", "wait 0.3");
        Assert.True(Scenes.player.position.z < -0.5f);
    }

    [Fact]
    public void ATapJumpsOnlyFromTheGround()
    {
        Start();
        Steer(-2.5f);
        Do("tap", "wait 0.2");
        float rising = Find<jump>().bob.velocity.y;
        // A second tap in mid-air gives no new lift; the upward speed only keeps dropping.
        Do("tap");
        Assert.True(Find<jump>().bob.velocity.y < rising);
    }

    [Fact]
    public void TheZonesSwitchTheBlocksScriptsOnAndOff()
    {
        Start();
        var body = Find<jump>().bob;
        // Up beside block 12, then higher still.
        body.position = new Vector3(2.5f, Block(12).position.y + 1, 2.9f);
        Do("wait 3");
        // Each tag has its own script: b1 uses rabota_bloka and bN uses rabota_bloka_N, so tag b3
        // maps to rabota_bloka_3.
        bool On(int i) => ((Behaviour)Block(i).GetComponent(Block(i).tag == "b1" ? "rabota_bloka" : "rabota_bloka_" + Block(i).tag[1])).enabled;
        Assert.True(On(12) && On(13));
        Assert.Equal(new[] { "b3", "b4", "b5" }.Contains(Block(16).tag), On(16));
        Assert.False(On(20));
        // Blocks far enough below the player are destroyed, as block 7 is.
        Assert.Null(GameObject.Find("7"));
        Transform b = Block(12);
        // With its script running, each kind of block 12 shows it: a b1 part at z -3, a b2 part at
        // -2.35, a b5 part active, any other tag a part that moves within half a second.
        switch (b.tag)
        {
            case "b1": Assert.Equal(-3, b.GetChild(0).GetChild(0).position.z); break;
            case "b2": Assert.Equal(-2.35f, b.GetChild(0).position.z, 3); break;
            case "b5": Assert.True(b.GetChild(0).gameObject.activeSelf); break;
            default: float z = b.GetChild(0).position.z; Do("wait 0.5"); Assert.NotEqual(z, b.GetChild(0).position.z); break;
        }
        // Six higher is two blocks up; block 12's script then stops unless it is b5.
        body.position = new Vector3(2.5f, Block(12).position.y + 6, 2.9f);
        Do("wait 0.2");
        Assert.Equal(Block(12).tag == "b5", On(12));
    }

    [Fact]
    public void AZahvatCarriesThePlayerWithItsPart()
    {
        Start();
        // Takes the platform of the first b3 or b4 among blocks 2 to 31; First throws if none
        // matches.
        Transform part = Enumerable.Range(2, 30).Select(Block).First(b => b.tag == "b3" || b.tag == "b4").GetChild(0);
        Do("wait 1");
        // Dropping just onto the part puts the player under an object named zahvat.
        Find<jump>().bob.position = part.position + new Vector3(0, 0.05f, 0);
        Do("wait 0.5");
        Assert.Equal("zahvat", Scenes.player.parent.name);
        float offset = part.position.z - Scenes.player.position.z, z = part.position.z;
        Do("wait 2");
        Assert.Equal(z, part.position.z); // it waits out its delay of 4 or 5 seconds
        Do("wait 3");
        Assert.NotEqual(z, part.position.z);
        // The player rides along, keeping its z offset from the part to three decimals.
        Assert.Equal(offset, part.position.z - Scenes.player.position.z, 3);
        // Jumping off with no steering, the player keeps the z where the part left it.
        z = Scenes.player.position.z;
        Do("tap", "wait 0.5");
        Assert.Null(Scenes.player.parent);
        Assert.Equal(z, Scenes.player.position.z, 0.15f);
    }

    [Fact]
    public void AB2BlockHoldsThePlayerUntilItsPlanksHaveTurned()
    {
        Start();
        // The first b2 among blocks 6 to 35.
        Transform b = Enumerable.Range(6, 30).Select(Block).First(x => x.tag == "b2");
        Steer(-2.2f);
        Find<jump>().bob.position = new Vector3(2.5f, b.position.y + 0.05f, Scenes.player.position.z);
        Do("wait 0.5");
        // The block holds the player at its level for 0.5 s; 4 s later the player has fallen more
        // than 2 below it.
        Assert.Equal(b.position.y, Scenes.player.position.y, 2);
        Do("wait 4");
        Assert.True(Scenes.player.position.y < b.position.y - 2);
    }

    [Fact]
    public void APlayerBelowAB2KeepsItsBlockWhileThePlanksSwingDown()
    {
        Start();
        // Searches blocks 5 to 304 for a b5 whose platform sits at z -2 or -1 exactly, with a b2
        // as the next block up.
        Transform below = Enumerable.Range(5, 300).Select(Block)
            .First(x => x.tag == "b5" && x.GetChild(0).position.z is -2 or -1 && Block(int.Parse(x.name) + 1).tag == "b2");
        Steer(-1.6f);
        Find<jump>().bob.position = new Vector3(2.5f, below.position.y + 0.05f, Scenes.player.position.z);
        Do("wait 5");
        // After 5 s the player still stands on the lower block, to one decimal place.
        Assert.Equal(below.position.y, Scenes.player.position.y, 1);
    }

    [Fact]
    public void TheCannonFiresAtMostOnceASecondAndKnocksTheBlockDown()
    {
        Start();
        Transform tv = Find<telik>().transform;
        // Live shots are counted by their polet_blasta components.
        int Shots() => Object.FindObjectsOfType<polet_blasta>().Length;
        // Waits, puts the telik on a block for 0.1 s, then parks it at z 50.
        void Meet(int block, float after)
        {
            Do("wait " + after);
            tv.position = Block(block).position;
            Do("wait 0.1");
            tv.position = new Vector3(2.5f, 0, 50);
        }
        Meet(50, 1.1f);
        Assert.Equal(1, Shots());
        // This meeting comes 0.6 s after the first shot, so nothing fires; the first shot is still
        // alive.
        Meet(60, 0.5f);
        Assert.Equal(1, Shots());
        // 1.2 s after the previous meeting a second shot fires.
        Meet(70, 1.1f);
        Assert.Equal(2, Shots());
        Do("wait 2");
        Transform hit = Block(70);
        Assert.Equal("destr", hit.tag);
        // Block 70 was placed at -1 + 210 = 209; the hit tags it destr and drops it below 208.
        Assert.True(hit.position.y < -1 + 3 * 70 - 1);
        Do("wait 4");
        Assert.True(hit == null);
        // Four seconds later the block and every shot are gone.
        Assert.Equal(0, Shots());
    }

    [Fact]
    public void EverySecondCrashShowsAnAd()
    {
        // Resets the static counter that Play's constructor leaves alone.
        jump.recl = 0;
        for (int crash = 1; crash <= 4; crash++)
        {
            Start();
            int ads = AdmobVNTIS_Interstitial.shown;
            Find<telik>().transform.position = Scenes.player.position;
            Do("wait 0.1");
            // Odd crashes show the end menu within 0.1 s and no ad; even ones show it by 0.8 s
            // with one more ad shown, so crash 2 expects ads + 1.
            Assert.Equal(crash % 2 == 1, Panel("endmenu").activeSelf);
            Do("wait 0.7");
            Assert.True(Panel("endmenu").activeSelf);
            Assert.Equal(ads + 1 - crash % 2, AdmobVNTIS_Interstitial.shown);
        }
    }

    [Fact]
    public void TheTelikRisesFasterTheHigherItIs()
    {
        Start();
        Transform tv = Find<telik>().transform;
        // Each pair is a start height and the climb expected in 1 s: from 45 it rises 0.8, from
        // 105 it rises 1.3.
        foreach (var (y, speed) in new[] { (5f, 0.7f), (25, 0.75f), (45, 0.8f), (65, 1), (85, 1.1f), (105, 1.3f) })
        {
            tv.position = new Vector3(2.5f, y, 50);
            Do("wait 1");
            Assert.Equal(y + speed, tv.position.y, 1);
        }
        // Far below, at -20, it climbs 3 in one second.
        tv.position = new Vector3(2.5f, -20, 50);
        Do("wait 1");
        Assert.Equal(-17, tv.position.y, 1);
    }

    [Fact]
    public void EscapePausesAndBackToMenuLeaves()
    {
        PlayerPrefs.SetInt("bestj", 6);
        Start();
        Do("key Escape");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Panel("menu").activeSelf);
        Assert.Equal("6", Text("text_score_pause_best"));
        float y = Scenes.player.position.y;
        Do("tap", "click knopki.pauseDel", "wait 0.3");
        Assert.Equal(y, Scenes.player.position.y, 2); // the touch that pressed the button was no jump
        Do("key Escape");
        Transform block = Block(3);
        // Returning to the menu restores the time scale, loads level 0 and destroys the jump
        // scene's blocks.
        Do("click Back_to_menu.ReturnToMenu");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(0, Application.loadedLevel);
        Assert.True(block == null);
    }
}
