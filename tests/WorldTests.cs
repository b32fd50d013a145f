using UnityEngine;
using Xunit;

public class WorldTests : GameTest
{
    [Fact]
    public void AnEdgeTileLoadsTheNeighbourMapThreeTilesIn()
    {
        Continue(1, 56, 10, 17, 3);
        Do("hold W 26");
        Assert.Equal(57, systemScript.mapNum);
        Assert.Equal((10, 3), TileOf(Player));
        Assert.Equal(57, PlayerPrefs.GetInt("mapNum"));
        // Map 57 is read: its water patch is a hole while colour 3 is locked.
        Assert.False(systemScript.tiles[4, 15].activeSelf);

        Do("hold W 117");
        Do("hold A 160");
        Assert.Equal((47, (17, 10)), (systemScript.mapNum, TileOf(Player)));
        Do("hold D 30");
        Assert.Equal((57, (3, 10)), (systemScript.mapNum, TileOf(Player)));
        // No map lies east of 57: its wall holds the player on the map.
        Do("hold D 300");
        Assert.Equal((57, (17, 10)), (systemScript.mapNum, TileOf(Player)));
        Do("hold A 120");
        Do("hold S 160");
        Assert.Equal((56, (10, 17)), (systemScript.mapNum, TileOf(Player)));
    }

    [Fact]
    public void BeforeStoryOneTheEdgesLeadNowhere()
    {
        Continue(0, 45, 10, 10, 3);
        Player.transform.position = new Vector3(10, 0.5f, 17.5f);
        Do("hold W 40");
        Assert.Equal(45, systemScript.mapNum);
        // The rock ring of the opening room blocks the way.
        Assert.Equal((10, 18), TileOf(Player));
    }
}
