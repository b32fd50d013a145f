/*
 * Checks the player's movement, hp and game-over flow by feeding scripted input through Do and
 * reading back transforms, tiles and the hp bar. Each test starts from Continue with the player on
 * tile (10, 10). Walking covers 0.06 per frame, and the expected positions are worked out from
 * that speed.
 */
using UnityEngine;
using Xunit;

public class PlayerTests : GameTest
{
    /// <summary>
    /// Hp bar width, 200 when full. setHp subtracts its argument: setHp(1000) empties the bar
    /// without ending the game and one more point does, so full is 1000 hp at 0.2 width per hp.
    /// </summary>
    static float HpBar { get { return Cam.hpBar.GetComponent<RectTransform>().sizeDelta.x; } }

    [Fact]
    public void WalkingFollowsTheFacingADragTurnsAndTheSpriteFacesTheCamera()
    {
        Continue(1, 56, 10, 10, 3);
        Do("hold W 20");
        Assert.Equal(11.2f, Player.transform.position.z, 3);
        Do("drag 180 10");
        Assert.Equal(90f, Player.transform.eulerAngles.y, 2);
        // After the drag the player faces +x, so forward input now moves along x.
        Do("hold UpArrow 20");
        Assert.Equal(11.2f, Player.transform.position.x, 3);
        // A moves to the facing's left, which is +z when facing +x: 10 frames add 0.6.
        Do("hold A 10");
        Assert.Equal(11.8f, Player.transform.position.z, 3);

        Transform sprite = Player.transform.FindChild("sprite");
        Vector3 toCamera = Player.transform.FindChild("Main Camera").position - sprite.position;
        toCamera.y = 0;
        Vector3 facing = sprite.rotation * Vector3.forward;
        // Moving left flips the billboard away from the camera; moving right faces it.
        Assert.True((facing.x * toCamera.x + facing.z * toCamera.z) < -0.99f * toCamera.magnitude);
        Do("hold D 1");
        facing = sprite.rotation * Vector3.forward;
        Assert.True((facing.x * toCamera.x + facing.z * toCamera.z) > 0.99f * toCamera.magnitude);
    }

    [Theory]
    [InlineData(2, 98)]
    [InlineData(7, 96)]
    [InlineData(4, 102)]
    public void ALayerUnderThePlayerHurtsOrHealsEachFrame(int element, int bar)
    {
        Continue(1, 56, 10, 10, 8);
        // Damage of 500 puts the bar at 100 so it can move either way; after 10 frames, 98, 96 and
        // 102 mean 1 hp lost, 2 lost and 1 gained per frame.
        Cam.setHp(500);
        Tile(10, 10).setTypeLayer(element);
        Do("wait 10");
        Assert.Equal(bar, HpBar, 3);
    }

    [Fact]
    public void BaseFireHurtsByItsLevelOnceTheTileHasReacted()
    {
        Continue(1, 56, 10, 10, 3);
        Tile(10, 10).Start();
        Tile(10, 10).setLevel(3);
        Tile(10, 10).setType(2);
        Do("wait 120");
        Assert.Equal(200, HpBar);
        Do("wait 11");
        // The tile reacts on frame 121; the expected drop is 10 frames of level 3 damage at 0.2
        // width per hp, 200 - 6 = 194.
        Assert.Equal(200 - 10 * 3 * 0.2f, HpBar, 3);
    }

    [Fact]
    public void HpStaysWithinItsLimitsAndOnlyBelowZeroEndsTheGame()
    {
        Continue(1, 56, 10, 10, 3);
        Cam.setHp(-500);
        Assert.Equal(200, HpBar);
        Cam.setHp(1000);
        Assert.Equal(0, HpBar);
        Assert.False(Cam.gameOverView.activeSelf);
        Cam.setHp(1);
        Assert.Equal(0, HpBar);
        Assert.True(Cam.gameOverView.activeSelf);
    }

    [Fact]
    public void WaterSlowsRockAndHolesBlock()
    {
        Continue(1, 56, 10, 10, 8);
        Tile(10, 10).setTypeLayer(3);
        Tile(10, 11).setTypeLayer(3);
        Do("hold W 21");
        // One step at full speed, then the water halves it.
        Assert.Equal(10f + 0.06f + 20 * 0.03f, Player.transform.position.z, 3);

        Tile(10, 12).setTypeLayer(1);
        Do("hold W 60");
        Assert.Equal((10, 11), TileOf(Player));
        // An inactive tile is a hole; A heads -x toward (9, 11) and the player stays put.
        systemScript.tiles[9, 11].SetActive(false);
        Do("hold A 60");
        Assert.Equal((10, 11), TileOf(Player));
    }

    [Fact]
    public void WindFlingsAndLightSlides()
    {
        Continue(1, 56, 10, 10, 8);
        for (int z = 11; z < 16; z++) {
            Tile(10, z).setTypeLayer(6);
        }
        Do("hold W 10");
        Assert.Equal((10, 11), TileOf(Player));
        float z0 = Player.transform.position.z;
        // With no input the player keeps sliding at walking speed.
        Do("wait 30");
        Assert.Equal(z0 + 30 * 0.06f, Player.transform.position.z, 3);

        Do("wait 60");
        // Puts layer 5 on the tile east of the player, the +0.5 rounding z to a tile index.
        Tile(11, (int)(Player.transform.position.z + 0.5f)).setTypeLayer(5);
        Do("hold D 10");
        Vector3 before = Player.transform.position;
        Do("wait 5");
        // Flung for 10 frames at the speed of the last step, in a random direction.
        Assert.Equal(5 * 0.06f, Vector3.Distance(before, Player.transform.position), 3);
    }

    [Fact]
    public void GameOverFreezesPlayAndRetryReloadsTheSave()
    {
        Continue(1, 56, 10, 10, 3);
        Do("hold W 30");
        Cam.setHp(2000);
        Assert.Contains("on screen: gameOverView", Do("show"));
        // While the game-over view shows, input moves nothing.
        Do("hold W 30");
        Assert.Equal((10, 12), TileOf(Player));

        Do("press retryBtn");
        Assert.False(Cam.gameOverView.activeSelf);
        // Retry restores the Continue save: tile (10, 10) at full hp, and walking works again.
        Assert.Equal((10, 10), TileOf(Player));
        Assert.Equal(200, HpBar);
        Do("hold W 30");
        Assert.Equal((10, 12), TileOf(Player));
    }

    [Fact]
    public void TitleFromGameOverStartReloadsAndEndQuits()
    {
        Continue(1, 56, 10, 10, 3);
        Do("hold W 30");
        Cam.setHp(2000);
        Do("press titleBtn");
        Assert.Contains("on screen: titleView\n", Do("show"));
        Do("press startBtn");
        Assert.False(Cam.titleView.activeSelf);
        Assert.Equal((10, 10), TileOf(Player));
        Assert.Equal(200, HpBar);

        Cam.setHp(2000);
        Do("press titleBtn");
        // Reaching the title does not quit; only the end button does.
        Assert.False(Application.quitRequested);
        Do("press endBtn");
        Assert.True(Application.quitRequested);
    }
}
