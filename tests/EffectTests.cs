/*
 * Tests the timing of visual effects: each test builds a scene through the GameTest helpers, runs
 * frames with Do commands and then reads flags, positions, scales and colours.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class EffectTests : GameTest
{
    [Fact]
    public void ThunderFlashesInTheLastThirdOfNinetyFramesOverItsLevel()
    {
        tileScript t = Prepared(7, 3, "---");
        Do("wait 122");
        GameObject bolt = t.thunder.GetComponent<thunderScript>().thunder;
        string frames = "";
        // 93 frames cover three 31-frame cycles, so the 43-character run asserted below appears
        // whatever phase the 122-frame wait leaves.
        for (int i = 0; i < 93; i++) {
            Do("wait 1");
            frames += bolt.activeSelf ? "#" : ".";
        }
        // On for 10 frames of every 31 (interval 30).
        Assert.Contains("." + new string('#', 10) + new string('.', 21) + new string('#', 10) + ".", frames);
    }

    [Fact]
    public void WindDriftsBackBetweenItsHeights()
    {
        tileScript t = Prepared(5, 3, "---");
        // The winds start at 0 and 1.7, below and above the ranges checked after 40 frames, so the
        // lower must rise and the upper sink.
        t.wind[0].transform.position = new Vector3(2, 0f, 2);
        t.wind[1].transform.position = new Vector3(2, 1.7f, 2);
        Do("wait 40");
        Assert.InRange(t.wind[0].transform.position.y, 0.2f, 0.5f);
        Assert.InRange(t.wind[1].transform.position.y, 1.2f, 1.5f);
    }

    [Fact]
    public void TheMagicEffectGrowsForThirtyFramesThenGoes()
    {
        Continue(1, 56, 10, 10, 3);
        GameObject effect = Object.Instantiate(Sys.masicEffect, Vector3.zero, Quaternion.identity);
        Do("wait 10");
        Assert.Equal(0.5f, effect.transform.localScale.x, 3);
        Do("wait 19");
        // Instantiate names the copy after the prefab plus "(Clone)", so Find reaches it by that
        // name; it is still there on frame 29 and gone on frame 30.
        Assert.NotNull(GameObject.Find("masicEffect(Clone)"));
        Do("wait 1");
        Assert.Null(GameObject.Find("masicEffect(Clone)"));
    }

    [Fact]
    public void TheOpeningsFadeOutTurnsBlackAndFades()
    {
        Start();
        // Clicks stop as soon as the fade object exists, at most 12 of them.
        for (int i = 0; i < 12 && GameObject.Find("fadeout(Clone)") == null; i++) {
            Do("click 400 300");
        }
        GameObject fade = GameObject.Find("fadeout(Clone)");
        Assert.Equal(GameObject.Find("Canvas").transform, fade.transform.parent);
        float a = fade.GetComponent<Image>().color.a;
        Do("wait 10");
        Assert.Equal(new Color(0, 0, 0, a - 0.1f).a, fade.GetComponent<Image>().color.a, 3);
        Assert.Equal(0f, fade.GetComponent<Image>().color.r);
    }

    [Fact]
    public void TheCameraLooksAtThePlayer()
    {
        Continue(1, 56, 10, 10, 3);
        Do("drag 100 5");
        Do("hold W 20");
        Transform camera = Player.transform.FindChild("Main Camera");
        Vector3 toPlayer = Player.transform.position - camera.position;
        Vector3 forward = camera.rotation * Vector3.forward;
        // The camera's forward vector and the unit vector to the player must agree to three
        // decimals.
        Assert.Equal(0f, Vector3.Distance(forward, toPlayer / toPlayer.magnitude), 3);
    }
}
