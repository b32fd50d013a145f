using UnityEngine;
using Xunit;

public class StoryTests : GameTest
{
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
        Do("hold W 26");
        Assert.Equal(59, systemScript.mapNum);
        Assert.True(Flags.on_event);
        Assert.Contains("Something is waiting", Do("show"));
        Clicks(5);
        Assert.False(Flags.on_event);
        Assert.Null(GameObject.Find("guide2(Clone)"));
        Assert.Equal((11, 10), TileOf(GameObject.Find("boss11(Clone)")));

        Burn(8, 7, 14, 13);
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
        Do("hold S 180");
        Do("hold W 35");
        Assert.Equal(59, systemScript.mapNum);
        Assert.False(Flags.on_event);
        Assert.Equal(9, Object.FindObjectsOfType<enemyScript>().Count);
    }

    [Theory]
    [InlineData(4, true)]
    [InlineData(5, false)]
    public void Map78PlaysItsEventOnlyWhileForestIsLocked(int colours, bool plays)
    {
        Continue(2, 68, 17, 10, colours, 4);
        Do("hold D 26");
        Assert.Equal(78, systemScript.mapNum);
        Assert.Equal(plays, Flags.on_event);
        Clicks(5);
        Assert.Equal(plays, GameObject.Find("boss12(Clone)") != null);
    }
}
