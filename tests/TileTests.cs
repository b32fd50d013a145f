/*
 * Checks the element rules of a single tile: which layers a new element can stack on, how the
 * layers change when the tile reacts, and which element decides the tile's type and effect. Layers
 * renders layers 1 to 3 as three characters, "-" for an empty (negative) slot, so each row reads
 * as before and after strings.
 */
using UnityEngine;
using Xunit;

public class TileTests : GameTest
{
    static string Layers(tileScript t)
    {
        string s = "";
        for (int i = 1; i < 4; i++) {
            s += t.getTypes()[i] < 0 ? "-" : t.getTypes()[i].ToString();
        }
        return s;
    }

    /// <summary>
    /// Each row gives base type, level, layers before, element added, whether setTypeLayer reports
    /// a stack, and layers after. For example, 4 on "47-" stacks and gives "44-", replacing the 7.
    /// </summary>
    [Theory]
    [InlineData(4, 2, "---", 1, false, "---")]
    [InlineData(0, 1, "2--", 1, false, "2--")]
    [InlineData(0, 1, "1--", 1, true, "11-")]
    [InlineData(0, 1, "1--", 2, false, "1--")]
    [InlineData(0, 1, "3--", 2, false, "---")]
    [InlineData(0, 1, "4--", 2, true, "22-")]
    [InlineData(0, 1, "6--", 2, false, "3--")]
    [InlineData(1, 1, "---", 2, false, "---")]
    [InlineData(0, 1, "2--", 3, false, "---")]
    [InlineData(1, 1, "---", 3, false, "---")]
    [InlineData(0, 1, "5--", 3, true, "53-")]
    [InlineData(1, 1, "---", 4, false, "---")]
    [InlineData(0, 1, "2--", 4, false, "22-")]
    [InlineData(0, 1, "47-", 4, true, "44-")]
    [InlineData(0, 1, "1--", 5, false, "1--")]
    [InlineData(0, 1, "7--", 5, false, "---")]
    [InlineData(0, 1, "2--", 6, false, "---")]
    [InlineData(0, 1, "---", 6, true, "6--")]
    [InlineData(1, 1, "---", 7, false, "---")]
    [InlineData(3, 1, "---", 7, true, "777")]
    [InlineData(0, 1, "5--", 7, false, "---")]
    [InlineData(0, 1, "1--", 7, true, "7--")]
    [InlineData(0, 1, "3--", 7, true, "77-")]
    [InlineData(0, 1, "44-", 7, false, "44-")]
    public void ElementsStackByTheirRules(int baseType, int level, string before, int element, bool stacked, string after)
    {
        tileScript t = Prepared(baseType, level, before);
        Assert.Equal(stacked, t.setTypeLayer(element));
        Assert.Equal(after, Layers(t));
    }

    /// <summary>
    /// Layers hold through 120 frames and change on the 121st; for example, base 4 turns a top 3
    /// into 4 and counts as effective.
    /// </summary>
    [Theory]
    [InlineData(2, "--1", "---", false)]
    [InlineData(2, "--3", "---", false)]
    [InlineData(2, "--4", "--2", true)]
    [InlineData(2, "--6", "--3", false)]
    [InlineData(3, "--1", "---", true)]
    [InlineData(3, "--2", "---", true)]
    [InlineData(4, "--2", "--2", false)]
    [InlineData(4, "--3", "--4", true)]
    [InlineData(5, "--7", "---", true)]
    [InlineData(6, "--2", "--3", true)]
    [InlineData(6, "--3", "--6", true)]
    [InlineData(7, "-44", "-44", false)]
    [InlineData(7, "--5", "---", false)]
    [InlineData(7, "--3", "--7", true)]
    public void TilesReactEvery121Frames(int baseType, string before, string after, bool baseEffective)
    {
        tileScript t = Prepared(baseType, 1, before);
        Do("wait 120");
        Assert.Equal(before, Layers(t));
        Do("wait 1");
        Assert.Equal(after, Layers(t));
        Assert.Equal(baseEffective, t.baseIsEffective());
    }

    [Fact]
    public void TheStrongestElementWinsWithItsLevelAndShowsItsEffect()
    {
        // Rock of level 3 shows its third stone model, not the first.
        tileScript t = Prepared(1, 3, "-22");
        Assert.True(t.stone[2].activeSelf && !t.stone[0].activeSelf);
        Do("wait 121");
        // The base counts its level: rock 3 against fire 2.
        Assert.Equal(1, t.getTileType());

        t = Prepared(2, 2, "-22", 3);
        Do("wait 121");
        Assert.Equal(2, t.getTileType());
        Assert.True(t.fire.GetComponent<ParticleSystem>().isPlaying);
        Assert.Equal(3f, t.fire.GetComponent<ParticleSystem>().startLifetime);
        Assert.Equal("2", Do("show").Split('\n')[2 + 19 - 2].Substring(3, 1));

        // Level 2 shows the first wood model but the second wind model, so model indices differ
        // per element.
        t = Prepared(4, 2, "---", 4);
        Assert.True(t.wood[0].activeSelf && !t.wood[1].activeSelf);
        t = Prepared(5, 2, "---", 5);
        Assert.True(t.wind[1].activeSelf && !t.wind[2].activeSelf);
        t = Prepared(3, 2, "---", 6);
        Assert.Equal(8f, t.water.GetComponent<ParticleSystem>().startLifetime);
    }
}
