/*
 * Plays the story events. Walking onto certain maps at certain story steps starts an event, and
 * beating its boss starts another that moves the story on and unlocks a colour. Bosses are beaten
 * by keeping element layers under them. Each loop waits frame by frame until Flags.on_event turns
 * true, capped at a frame count, and Clicks then steps through the event text until play returns.
 */
using UnityEngine;
using Xunit;

public class StoryTests : GameTest
{
    /// <summary>
    /// Calls setTypeLayer(2) three times on every tile of the rectangle, bounds included; Burn(8,
    /// 7, 14, 13) covers 7 by 7 tiles around a boss on (11, 10).
    /// </summary>
    static void Burn(int x0, int z0, int x1, int z1)
    {
        for (int x = x0; x <= x1; x++) {
            for (int z = z0; z <= z1; z++) {
                for (int i = 0; i < 3; i++) {
                    Tile(x, z).setTypeLayer(2);
                }
            }
        }
    }

    static void Clicks(int n)
    {
        for (int i = 0; i < n; i++) {
            Do("click 400 300");
        }
    }

    [Fact]
    public void TheFirstBossOfMap59LeadsToStoryTwo()
    {
        Continue(1, 58, 10, 17, 3);
        // 26 frames from z 17 cross the top edge into map 59, which at story 1 starts the boss
        // event.
        Do("hold W 26");
        Assert.Equal(59, systemScript.mapNum);
        Assert.True(Flags.on_event);
        Assert.Contains("Something is waiting", Do("show"));
        Clicks(5);
        Assert.False(Flags.on_event);
        Assert.Null(GameObject.Find("guide2(Clone)"));
        Assert.Equal((11, 10), TileOf(GameObject.Find("boss11(Clone)")));

        Burn(8, 7, 14, 13);
        // Damage of 500 leaves half hp, so the "hp 200" shown afterwards means the event healed
        // the player.
        Cam.setHp(500);
        for (int i = 0; i < 600 && !Flags.on_event; i++) {
            Do("wait 1");
        }
        Assert.Null(GameObject.Find("boss11(Clone)"));
        Assert.Equal(70, Flags.maxCost);
        // Event 3: healed and moved, then the sky opens, colour 3 and a third layer come.
        Assert.Contains("hp 200", Do("show"));
        Assert.Contains("at (10, 11)", Do("show"));
        Clicks(5);
        Assert.False(Flags.on_event);
        Assert.Equal(2, Flags.story);
        Assert.True(Flags.usableColor[3] && Flags.colorExist[3]);
        Assert.Equal(3, systemScript.paintLevel);
        Assert.True(Sys.field.activeSelf);
        Assert.Equal(CameraClearFlags.Skybox, Player.transform.FindChild("Main Camera").GetComponent<Camera>().clearFlags);

        // At story 2, map 59 is an ordinary map: enemies spawn on its fire patch instead.
        Flags.enemyRate = 100;
        // Walking south to map 58 and north again re-enters 59, with no event this time.
        Do("hold S 180");
        Do("hold W 35");
        Assert.Equal(59, systemScript.mapNum);
        Assert.False(Flags.on_event);
        Assert.Equal(9, Object.FindObjectsOfType<enemyScript>().Count);
    }

    [Fact]
    public void AMoveByAnEventIsNoStepToBeFlungAlong()
    {
        Continue(1, 59, 10, 3, 3);
        for (int i = 0; i < 3; i++) {
            // Event 591 moves the player onto this tile; a step onto it would fling the player,
            // but the event's move does not.
            Tile(10, 11).setTypeLayer(5);
        }
        Events.events(591);
        Clicks(5);
        Do("wait 5");
        Assert.Equal((10, 11), TileOf(Player));
    }

    [Fact]
    public void EventMinusOneEndsAtOnceAndGivesThePlayBack()
    {
        Continue(1, 56, 10, 10, 3);
        Events.events(-1);
        Assert.False(Flags.on_event);
        Assert.True(Events.statases.activeSelf && Events.layeres.activeSelf);
    }

    [Theory]
    [InlineData(4, true)]
    [InlineData(5, false)]
    public void Map78PlaysItsEventOnlyWhileForestIsLocked(int colours, bool plays)
    {
        // With 4 as the colour argument, colour 4 stays locked, as ContinueRestoresTheSave shows,
        // so only that row plays map 78's event and places boss12.
        Continue(2, 68, 17, 10, colours, 4);
        Do("hold D 26");
        Assert.Equal(78, systemScript.mapNum);
        Assert.Equal(plays, Flags.on_event);
        Clicks(5);
        Assert.Equal(plays, GameObject.Find("boss12(Clone)") != null);
    }

    [Fact]
    public void DefeatingTheTutorialEnemyLeadsToStoryOneOnMap56()
    {
        Start();
        Clicks(13);
        GameObject enemy = GameObject.Find("tutorialEnemy(Clone)");
        // The tutorial enemy stands at (9, 5), so tiles 8 to 10 by 4 to 6 surround it.
        Burn(8, 4, 10, 6);
        for (int i = 0; i < 100 && !Flags.on_event; i++) {
            Do("wait 1");
        }
        Assert.Contains("text: Well done.", Do("show"));
        Clicks(3);
        Assert.False(Flags.on_event);
        Assert.Equal((1, 56), (Flags.story, systemScript.mapNum));
        Assert.Equal((10, 5), TileOf(Player));
        // The saved story, map and the two n keys hold 1, 56, 10 and 5, matching the tile the
        // player ends on.
        Assert.Equal((1, 56, 10, 5), (PlayerPrefs.GetInt("story"), PlayerPrefs.GetInt("mapNum"), PlayerPrefs.GetInt("n10"), PlayerPrefs.GetInt("n1")));
    }

    [Theory]
    [InlineData(37, "A", 27, 2, "boss13(Clone)")]
    [InlineData(37, "A", 27, 3, null)]
    [InlineData(25, "A", 15, 3, "LayerdEnemy014_e005(Clone)")]
    [InlineData(25, "A", 15, 4, null)]
    [InlineData(66, "S", 65, 4, "LayerdEnemy016_e007(Clone)")]
    [InlineData(66, "S", 65, 5, null)]
    public void MapEventsPlayAtTheirStoryStepAndPlaceTheirBoss(int from, string key, int map, int story, string boss)
    {
        if (key == "A") {
            // A starts at x = 2 heading west over the edge, S at z = 2 heading south; each boss
            // row is one story step before its row with no event.
            Continue(story, from, 2, 10, 8, 7);
        } else {
            Continue(story, from, 10, 2, 8, 7);
        }
        Do("hold " + key + " 30");
        Assert.Equal(map, systemScript.mapNum);
        Assert.Equal(boss != null, Flags.on_event);
        Clicks(6);
        Assert.False(Flags.on_event);
        Assert.Equal(boss != null, boss != null && GameObject.Find(boss) != null);
    }

    [Theory]
    [InlineData(5, 2, 4, 2, 4)]
    [InlineData(7, 2, 5, 3, 4)]
    [InlineData(10, 3, 6, 4, 4)]
    [InlineData(12, 4, 7, 5, 4)]
    public void BossDefeatsPlayTheirEventsAndUnlockAColour(int boss, int story, int colour, int storyAfter, int paintLevel)
    {
        // Row (5, 2, 4, 2, 4): boss 5 at story 2 unlocks colour 4, leaves story at 2 and raises
        // paint level from 4 to 5.
        Continue(story, 56, 17, 17, colour, paintLevel);
        GameObject enemy = Object.Instantiate(Events.eventObjects[boss], new Vector3(3, 0.5f, 3), Quaternion.identity);
        Cam.setHp(500);
        for (int i = 0; i < 2000 && !Flags.on_event; i++) {
            (int x, int z) = TileOf(enemy);
            // Each frame the enemy's current tile gets all three layers set to element 7, or 2 for
            // boss 12, so they follow it as it moves.
            Tile(x, z).getTypes()[1] = Tile(x, z).getTypes()[2] = Tile(x, z).getTypes()[3] = boss == 12 ? 2 : 7;
            Do("wait 1");
        }
        Clicks(4);
        Assert.Contains("hp 200", Do("show"));
        Assert.False(Flags.on_event);
        Assert.True(Flags.usableColor[colour] && Flags.colorExist[colour]);
        Assert.Equal((storyAfter, paintLevel + 1), (Flags.story, systemScript.paintLevel));
        Assert.Null(GameObject.Find(Events.eventObjects[boss].name + "(Clone)"));
    }

    [Fact]
    public void TheShellBossOf15ReleasesTheSecond()
    {
        Continue(3, 56, 17, 17, 6, 5);
        GameObject enemy = Object.Instantiate(Events.eventObjects[8], new Vector3(3, 0.5f, 3), Quaternion.identity);
        for (int i = 0; i < 2000 && !Flags.on_event; i++) {
            Tile(TileOf(enemy).Item1, TileOf(enemy).Item2).getTypes()[3] = 7;
            Do("wait 1");
        }
        // The event moves the player to (11, 9) and puts boss15 on (10, 10); after it the story
        // stays at 3.
        Assert.Equal((11, 9), TileOf(Player));
        Assert.Equal((10, 10), TileOf(GameObject.Find("boss15(Clone)")));
        Clicks(3);
        Assert.False(Flags.on_event);
        Assert.Null(GameObject.Find("LayerdEnemy014_e005(Clone)"));
        Assert.Equal(3, Flags.story);
    }
}
