/*
 * Checks the two ways into play: a new game runs the opening event on map 45 until the tutorial
 * enemy is placed, and Continue rebuilds state from its arguments.
 */
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void NewGamePlaysTheOpeningUntilTheTutorialEnemyIsOnTheMap()
    {
        Start();
        Assert.Equal(0, Flags.story);
        Assert.Equal(45, systemScript.mapNum);
        Assert.True(Flags.on_event);
        Assert.Contains("text: Welcome.", Do("show"));
        Assert.False(Events.statases.activeInHierarchy);

        string first = EventText;
        // The first click brings up guide0 and the second moves the text on; 13 clicks in all end
        // the opening and bring back the status and layer panels.
        Do("click 400 300");
        Assert.NotNull(GameObject.Find("guide0(Clone)"));
        Do("click 400 300");
        Assert.NotEqual(first, EventText);
        for (int i = 0; i < 11; i++) {
            Do("click 400 300");
        }

        Assert.False(Flags.on_event);
        Assert.False(Events.texts.activeInHierarchy);
        Assert.True(Events.statases.activeInHierarchy && Events.layeres.activeInHierarchy);
        Assert.Null(GameObject.Find("guide0(Clone)"));
        GameObject enemy = GameObject.Find("tutorialEnemy(Clone)");
        Assert.Equal(new Vector3(9, 0.5f, 5), enemy.transform.position);
        Assert.Equal(new Vector3(5, 0.5f, 13), Player.transform.position);
    }

    [Fact]
    public void ContinueRestoresTheSave()
    {
        // The arguments trace to state: story 2, map 56, player at (12, 8), colour 3 usable with 4
        // locked, paint level 3, max cost 70.
        Continue(2, 56, 12, 8, 4, 3, 70);

        Assert.False(Flags.on_event);
        Assert.Equal(2, Flags.story);
        Assert.Equal(70, Flags.maxCost);
        Assert.Equal(56, systemScript.mapNum);
        Assert.Equal(3, systemScript.paintLevel);
        Assert.True(Flags.usableColor[3] && Flags.colorExist[3] && !Flags.usableColor[4]);
        Assert.Equal(new Vector3(12, 0.5f, 8), Player.transform.position);
        Assert.True(GameObject.Find("field") != null);
        Assert.Equal(CameraClearFlags.Skybox, Player.transform.FindChild("Main Camera").GetComponent<Camera>().clearFlags);
        // Map 56 is read: its fire patch is on the map, and three layers are shown.
        Assert.Equal(2, Tile(15, 4).getDefaultType());
        Assert.Contains("layers:  layer0 100  layer1 100  layer2 100\n", Do("show"));
    }
}
