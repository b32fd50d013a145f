/*
 * Spawns enemies and attacks from the prefabs that Flags holds, sets tile layers under them, runs
 * frames and reads positions, health, tile types and flags. Spawn keeps the prefab's height and
 * only turns about the vertical axis; Fire also hands the new attack its rotation through
 * setdefaultR before any frame runs. Enemy health is read as the hp bar's x scale, the player's as
 * the width of its bar.
 */
using UnityEngine;
using Xunit;

public class EnemyTests : GameTest
{
    static GameObject Spawn(GameObject prefab, float x, float z, float yaw = 0)
    {
        return Object.Instantiate(prefab, new Vector3(x, prefab.transform.position.y, z), Quaternion.Euler(0, yaw, 0));
    }

    static float Bar(GameObject enemy) { return enemy.GetComponent<enemyScript>().hpBar.transform.localScale.x; }

    static GameObject Attack(int type)
    {
        // Types 51, 61 and 71 are boss attacks on event objects 7 and 12; any other number indexes
        // normalEnemies.
        GameObject[] boss = Events.eventObjects;
        switch (type) {
            case 51: return boss[7].GetComponent<enemyScript>().attackObj2;
            case 61: return boss[12].GetComponent<enemyScript>().attackObj2;
            case 71: return boss[12].GetComponent<enemyScript>().attackObj;
            default: return Events.normalEnemies[type].GetComponent<enemyScript>().attackObj;
        }
    }

    static GameObject Fire(int type, float x, float z, float yaw)
    {
        GameObject a = Spawn(Attack(type), x, z, yaw);
        a.GetComponent<enemyAttackScript>().setdefaultR(a.transform.rotation);
        return a;
    }

    [Fact]
    public void EnemiesSpawnOnElementTilesOnMapEntryAndGoOnMapChange()
    {
        // Entering map 56 from tile (10, 3) of map 57 after 43 frames of S must give nine enemies,
        // all of type 2 on tiles whose default type is 2.
        Flags.enemyRate = 100;
        Continue(1, 57, 10, 3, 3);
        Do("hold S 43");
        Assert.Equal(56, systemScript.mapNum);
        Assert.Equal(56, PlayerPrefs.GetInt("mapNum"));
        var enemies = Object.FindObjectsOfType<enemyScript>();
        Assert.Equal(9, enemies.Count);
        Assert.All(enemies, e => Assert.Equal(2, Tile(TileOf(e.gameObject).Item1, TileOf(e.gameObject).Item2).getDefaultType()));
        Assert.All(enemies, e => Assert.Equal(2, e.type));

        Do("hold W 30");
        Assert.Equal(57, systemScript.mapNum);
        Assert.Empty(Object.FindObjectsOfType<enemyScript>());
    }

    [Fact]
    public void EnemiesCloseInStrafeWhenNearAndAreSlowedAndBlocked()
    {
        Continue(1, 56, 10, 10, 8);
        GameObject far = Spawn(Events.normalEnemies[4], 10, 16);
        GameObject near = Spawn(Events.normalEnemies[2], 12, 10);
        GameObject tutorial = Spawn(Events.eventObjects[1], 8, 10);
        // The far enemy crosses two tiles of element 3 and meets element 1 on (10, 13), where it
        // stops at (10, 14); after 100 frames its z is 16 - 75 * 0.0075 = 15.4375.
        Tile(10, 16).setTypeLayer(3);
        Tile(10, 15).setTypeLayer(3);
        Tile(10, 13).setTypeLayer(1);
        Do("wait 100");
        // Once its counter passes a fifth of the attack interval (24) it closes in at half speed on water.
        Assert.Equal(16f - 75 * 0.0075f, far.transform.position.z, 2);
        Assert.Equal(10f, far.transform.position.x, 2);
        // Within a quarter of its search distance it circles the player instead.
        Assert.NotEqual(10f, near.transform.position.z, 1);
        Assert.InRange(Vector3.Distance(near.transform.position, Player.transform.position), 2f, 2.5f);
        Assert.True(tutorial.transform.position.x > 8.5f);
        Do("wait 500");
        Assert.Equal((10, 14), TileOf(far));
    }

    /// <summary>
    /// Each row gives an enemy type, its tile's three layer slots in SetLayers form and the hp bar
    /// x scale after 10 frames; type 2 on "--3" shows 10.
    /// </summary>
    [Theory]
    [InlineData(3, "--2", 10.8f)]
    [InlineData(4, "--2", 9.6f)]
    [InlineData(2, "--3", 10f)]
    [InlineData(3, "--7", 8.4f)]
    [InlineData(7, "--7", 12f)]
    [InlineData(4, "-24", 10.8f)]
    [InlineData(2, "-27", 11.9f)]
    public void TilesHurtOrHealEnemiesByType(int type, string layers, float bar)
    {
        Continue(1, 56, 10, 10, 8);
        GameObject enemy = Spawn(Events.normalEnemies[type], 2, 2);
        SetLayers(Tile(2, 2), layers);
        Do("wait 10");
        Assert.Equal(bar, Bar(enemy), 2);
    }

    [Fact]
    public void ADefeatLeavesAnEffectRaisesTheCostAndCallsTheEvent()
    {
        // On three layers of 7 the tutorial enemy dies within 17 frames: maxCost goes from 50 to
        // 51 and the death effect lasts 60 more frames.
        Continue(1, 56, 10, 10, 3);
        Spawn(Events.eventObjects[1], 2, 2);
        SetLayers(Tile(2, 2), "777");
        Do("wait 17");
        Assert.Null(GameObject.Find("tutorialEnemy(Clone)"));
        Assert.Equal(51, Flags.maxCost);
        Assert.NotNull(GameObject.Find("deathEffect(Clone)"));
        Assert.True(Flags.on_event);
        Assert.Contains("text: Well done.", Do("show"));
        Do("wait 60");
        Assert.NotNull(GameObject.Find("deathEffect(Clone)"));
        Do("wait 1");
        Assert.Null(GameObject.Find("deathEffect(Clone)"));
    }

    [Fact]
    public void TheTutorialEnemyHurtsByTouchAndStripsLayers()
    {
        Continue(1, 56, 10, 10, 3);
        GameObject touching = Spawn(Events.eventObjects[1], 10, 10.5f);
        Spawn(Events.normalEnemies[2], 9.5f, 10);
        // The bar starts 200 wide, as the rock test shows; touching costs 2 in 11 frames.
        Do("wait 11");
        Assert.Equal(198f, Cam.hpBar.GetComponent<RectTransform>().sizeDelta.x, 3);

        Object.Destroy(touching);
        Spawn(Events.eventObjects[1], 10, 7);
        // The tutorial enemy reaches (10, 8) and clears slot 2, the 4, while slot 1 keeps its 2.
        SetLayers(Tile(10, 8), "24-");
        Do("wait 100");
        Assert.Equal((10, 8), TileOf(GameObject.Find("tutorialEnemy(Clone)")));
        Assert.Equal(-1, Tile(10, 8).getTypes()[2]);
        Assert.Equal(2, Tile(10, 8).getTypes()[1]);
    }

    [Fact]
    public void AFallingRockFliesPaintsFireAndHitsForItsPower()
    {
        Continue(1, 56, 10, 10, 3);
        // Yaw 180 sends the rock from z 14 toward the player on (10, 10); by frame 59 it has
        // painted (10, 12) and not yet hit, two frames later the bar has lost 20.
        GameObject rock = Fire(2, 10, 14, 180);
        Do("wait 59");
        Assert.Equal(2, Tile(10, 12).getTypes()[1]);
        Assert.Equal(-1, Tile(10, 14).getTypes()[1]);
        Assert.Equal(200f, Cam.hpBar.GetComponent<RectTransform>().sizeDelta.x, 3);
        Do("wait 2");
        Assert.Equal(180f, Cam.hpBar.GetComponent<RectTransform>().sizeDelta.x, 3);
        Assert.Null(GameObject.Find("attack2(Clone)"));
    }

    /// <summary>
    /// The attack starts on the tile whose element setTypeLayer sets; stopped means its clone is
    /// gone after 2 frames.
    /// </summary>
    [Theory]
    [InlineData(2, 3, true)]
    [InlineData(2, 1, true)]
    [InlineData(4, 2, true)]
    [InlineData(4, 3, false)]
    [InlineData(6, 5, true)]
    [InlineData(3, 1, false)]
    public void AttacksAreStoppedByWallsAndTheirCounterElements(int type, int element, bool stopped)
    {
        Continue(1, 56, 10, 10, 8);
        Tile(4, 4).setTypeLayer(element);
        Fire(type, 4, 4, 0);
        Do("wait 2");
        Assert.Equal(stopped, GameObject.Find("attack" + type + "(Clone)") == null);
    }

    [Fact]
    public void SandStormsAndThunderPaintTheTilesAround()
    {
        Continue(1, 56, 10, 10, 8);
        Fire(3, 4, 4, 0);
        Fire(7, 14, 14, 0);
        // The thunder paints its neighbours, not its own tile, within 6 frames; the sand storm
        // paints the diagonals (3, 3) and (5, 5) only after 55 more.
        Do("wait 6");
        Assert.Equal(7, Tile(13, 14).getTypes()[1]);
        Assert.Equal(7, Tile(14, 15).getTypes()[1]);
        Assert.Equal(-1, Tile(14, 14).getTypes()[1]);
        Assert.Equal(-1, Tile(3, 3).getTypes()[1]);
        Do("wait 55");
        Assert.Equal(3, Tile(3, 3).getTypes()[1]);
        Assert.Equal(3, Tile(5, 5).getTypes()[1]);
        Assert.Null(GameObject.Find("attack7(Clone)"));
        Assert.Equal(0.25f, GameObject.Find("attack3(Clone)").transform.localScale.x, 2);
    }

    [Fact]
    public void AttacksEndWithTheirLifetimeOrTheMap()
    {
        // The player stands on (10, 17), so the chasing thunder fired from (14, 12) moves toward
        // smaller x and larger z.
        Continue(1, 56, 10, 17, 3);
        Fire(2, 5, 5, 90);
        Fire(61, 4, 12, 0);
        GameObject chaser = Fire(71, 14, 12, 0);
        Do("wait 120");
        Assert.NotNull(GameObject.Find("attack2(Clone)"));
        Do("wait 1");
        Assert.Null(GameObject.Find("attack2(Clone)"));
        // The last thunder follows the player, paints thunder and flashes from frame 61 to 90.
        Assert.True(chaser.transform.position.x < 13.5f && chaser.transform.position.z > 12.5f);
        Assert.Equal(7, Tile(14, 13).getTypes()[1]);
        Do("wait 300");
        Assert.NotNull(GameObject.Find("attack61(Clone)"));
        // attack61 is still there after 421 frames and leaves only with the change to map 57.
        Do("hold W 40");
        Assert.Equal(57, systemScript.mapNum);
        Assert.Null(GameObject.Find("attack61(Clone)"));
        Assert.Null(GameObject.Find("attack71(Clone)"));
    }
}
