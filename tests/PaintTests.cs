/*
 * Drives the paint window and layer buttons with press, click and show commands and checks the
 * cost text, the printed grid, systemScript.paintPallet and saved prefs. Paint clicks pattern cell
 * (i, j) at screen point (100 + 60i, 100 + 60j), so (2, 3) is clicked at 220, 280.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PaintTests : GameTest
{
    static string Cost { get { return Sys.costText.GetComponent<Text>().text; } }

    static void Paint(int colour, params (int i, int j)[] cells)
    {
        Do("press color" + colour);
        foreach ((int i, int j) in cells) {
            Do("click " + (100 + 60 * i) + " " + (100 + 60 * j));
        }
    }

    [Fact]
    public void PaintingKeepsToUnlockedColoursTheCostAndTheGridAndIsKeptOnClose()
    {
        Continue(1, 56, 10, 10, 3);
        // Replace maps the reply for closeBtn onto the expected text, so the close button is not
        // on screen before the window opens.
        Assert.Equal("statusBtn is not on screen\n", Do("press closeBtn").Replace("closeBtn", "statusBtn"));
        Do("press statusBtn");
        Assert.Contains("on screen: paintWindow", Do("show"));
        Assert.Equal("color3 is not on screen\n", Do("press color3"));

        Paint(2, (2, 2), (1, 1), (3, 3));
        // (1, 1) is outside the 3x3 grid of paint level 2 and the centre is never painted.
        Assert.Equal("5/50", Cost);
        Paint(1, (2, 3));
        Assert.Equal("5/50", Cost);
        // Each painted cell costs 5: (2, 2) plus these seven make 8 * 5 = 40.
        Paint(2, (2, 3), (2, 4), (3, 2), (3, 4), (4, 2), (4, 3), (4, 4));
        Assert.Equal("40/50", Cost);
        Do("press nextBtn");
        Paint(2, (2, 2), (2, 3), (2, 4));
        // The third cell would cost 55 of 50.
        Assert.Equal("50/50", Cost);
        Assert.Contains("--000--\n--2-0--\n--200--\n", Do("show"));
        // Colour 0 clears a cell and gives back its 5; the cost spans both pages.
        Paint(0, (2, 3));
        Assert.Equal("45/50", Cost);

        // With two layers at paint level 2, next from the second page wraps to page No.1.
        Do("press nextBtn");
        Assert.Contains("page No.1", Do("show"));
        Do("press beforeBtn");
        Assert.Contains("page No.2", Do("show"));
        Do("press closeBtn");
        Image thumb = Sys.layerBase.transform.FindChild("layer1").FindChild("22").GetComponent<Image>();
        Assert.Equal(Sys.getcol(2), thumb.color);
        Assert.Equal(2, PlayerPrefs.GetInt("paintPallet122"));

        Restart();
        Assert.Equal(2, systemScript.paintPallet[1, 2, 2]);
        Assert.Equal(0, systemScript.paintPallet[1, 2, 3]);
        Assert.Equal("45/50", Cost);
    }

    [Theory]
    [InlineData(2, 8)]
    [InlineData(4, 24)]
    [InlineData(6, 48)]
    public void ThePaintLevelSetsTheGridAndTheLayers(int paintLevel, int cells)
    {
        Continue(1, 56, 10, 10, 3, paintLevel);
        // Each layer button prints "  layer"; the '0' characters counted below are the empty
        // cells, an (L + 1)-wide square minus its centre: 3 * 3 - 1 = 8 for level 2.
        Assert.Equal(paintLevel, Do("show").Split("  layer").Length - 1);
        Do("press statusBtn");
        string screen = Do("show");
        int shown = 0;
        foreach (string row in screen.Split('\n')) {
            if (row.Length == 7) {
                shown += 7 - row.Replace("0", "").Length;
            }
        }
        Assert.Equal(cells, shown);
    }

    [Fact]
    public void ALayerIsSelectedChargedAndCastOnTheSecondClick()
    {
        Continue(1, 56, 10, 10, 3);
        Do("press statusBtn");
        Paint(2, (2, 3));
        Do("press closeBtn");
        Do("press layer0");
        string screen = Do("show");
        Assert.Contains("layer0* 99", screen);
        // (2, 3) is one column left of the centre (3, 3), so with the player on (10, 10) the '+'
        // preview sits on tile (9, 10).
        Assert.Equal('+', screen.Split('\n')[2 + 19 - 10][9]);
        Do("press layer0");
        Do("wait 30");
        Assert.Equal(-1, Tile(9, 10).getTypes()[1]);

        Do("wait 270");
        Assert.Contains("layer0* 0", Do("show"));
        float staffY = Sys.staff.transform.position.y;
        Do("press layer0");
        Do("wait 9");
        Assert.True(Sys.staff.transform.position.y > staffY + 0.1f);
        Do("wait 9");
        Assert.Null(GameObject.Find("masicEffect(Clone)"));
        Do("wait 1");
        Assert.NotNull(GameObject.Find("masicEffect(Clone)"));
        Assert.Equal(-1, Tile(9, 10).getTypes()[1]);
        Do("wait 1");
        Assert.Equal(2, Tile(9, 10).getTypes()[1]);
        Assert.Equal(staffY, Sys.staff.transform.position.y, 3);
        Do("wait 1");
        Assert.Contains("layer0* 100", Do("show"));
    }

    [Fact]
    public void TurningRotatesTheSelectedPatternAndResetClearsTheSelection()
    {
        Continue(1, 56, 10, 10, 3);
        Do("press statusBtn");
        Paint(2, (2, 3));
        Do("press closeBtn");
        Do("press layer0");
        Do("press turnLBtn");
        // turnL moves (2, 3) to (3, 2); two turnR then give (3, 4), shown as '+' on tile (10, 11).
        Assert.Equal(2, systemScript.paintPallet[0, 3, 2]);
        Assert.Equal(0, systemScript.paintPallet[0, 2, 3]);
        Do("press turnRBtn");
        Do("press turnRBtn");
        Assert.Equal(2, systemScript.paintPallet[0, 3, 4]);
        Assert.Equal('+', Do("show").Split('\n')[2 + 19 - 11][10]);

        Do("press resetBtn");
        Assert.Equal(-1, Sys.selectedLayer);
        string screen = Do("show");
        Assert.DoesNotContain("*", screen);
        Assert.DoesNotContain("+", screen);
    }
}
