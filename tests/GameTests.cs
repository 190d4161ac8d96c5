/*
 * Checks the game end to end by building the example's scene fresh for each test, laying out
 * chosen tiles through Program.tiles, then driving Program.Click and Program.Frame in pairs as a
 * player does. Assertions read the Combiner's fields and the texts the scene shows. The high score
 * is kept in a file through PlayerPrefs, so each test sets it before building.
 */
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>
/// Plays the game through the example's scene, by clicks and frames as a player does.
/// </summary>
public class GameTests
{
    private Combiner controller;

    public GameTests()
    {
        // The saved value outlives each test and each run, so it is set before Build for the scene
        // to show 150.
        PlayerPrefs.SetFloat("HighScore", 150);
        Program.Build();
        controller = Program.combiner;
    }

    // Lays out a tile's level and colour before play.
    private static ButtonClass Tile(string name, int level, int color)
    {
        ButtonClass tile = Program.tiles[name];
        tile.buttonlevel = level;
        tile.color = color;
        return tile;
    }

    // Each click is followed by its frame.
    private static void Play(params string[] clicks)
    {
        foreach (string name in clicks)
        {
            Program.Click(name);
            Program.Frame();
        }
    }

    private static string Shown(string field) => Program.texts[field].text;

    [Fact]
    public void NewRoundStartsFresh()
    {
        Assert.Equal(16, Program.tiles.Count);
        // A fresh tile must be level 1 in one of the three colours.
        Assert.All(Program.tiles.Values, tile => Assert.Contains((tile.text.text, tile.colordisplay.color), new[] { ("1", Color.red), ("1", Color.green), ("1", Color.blue) }));
        Assert.Equal((30f, 0f, 1f, false), (controller.time, controller.points, controller.streak, controller.gameovertext.enabled));
        Assert.Equal("High Score: 150", Shown("highscoretext"));
    }

    [Fact]
    public void FirstClickSelects()
    {
        Play("b2");
        Assert.Equal("b2 selected", Shown("selectiontext"));
    }

    [Fact]
    public void MergeRaisesLevelAndRespawnsFirstTile()
    {
        ButtonClass first = Tile("a1", 2, 1), second = Tile("a2", 2, 1);
        controller.streak = 1.5f;
        Play("a1", "a2");
        Assert.Equal(("1", "3", 150f, "Let's Go!"), (first.text.text, second.text.text, controller.points, Shown("selectiontext")));
        // A range leaves room for the real deltaTime that each frame takes off the clock.
        Assert.InRange(controller.time, 30f, 30.6f);
    }

    [Fact]
    public void CompletingTilePaysBonusAndRespawnsBoth()
    {
        ButtonClass first = Tile("c1", 3, 2), second = Tile("c2", 3, 2);
        Play("c1", "c2");
        // With the default streak of 1, completing two level 3 tiles is expected to give 225
        // points and a streak of 1.25.
        Assert.Equal((225f, 1.25f, 1, 1), (controller.points, controller.streak, first.buttonlevel, second.buttonlevel));
    }

    [Fact]
    public void InvalidPairResetsStreakAndRespawnsNothing()
    {
        // The pairs tried are, in turn, a colour mismatch, a level mismatch and one tile clicked
        // twice. The last assertion checks that none of them changed a1 or a2.
        ButtonClass first = Tile("a1", 2, 1), other = Tile("a2", 2, 2);
        Tile("a3", 3, 1);
        Tile("b1", 1, 3);
        Tile("b2", 1, 3);
        controller.streak = 2f;
        Play("a1", "a2");
        Assert.Equal(("Invalid", 1f), (Shown("selectiontext"), controller.streak));
        Play("a1");
        Assert.Equal("a1 selected", Shown("selectiontext"));
        Play("a3");
        Assert.Equal("Invalid", Shown("selectiontext"));
        Play("b1", "b1");
        Assert.Equal("Invalid", Shown("selectiontext"));
        Play("b1", "b2");
        Assert.Equal(("Let's Go!", 2, 1, 2, 2), (Shown("selectiontext"), first.buttonlevel, first.color, other.buttonlevel, other.color));
    }

    [Fact]
    public void TimeOutEndsGame()
    {
        controller.time = 0.001f;
        // The sleep makes the next frame's real deltaTime larger than the 0.001 left. Clicking ""
        // matches no button, so that step only runs a frame.
        Thread.Sleep(10);
        Play("");
        float time = controller.time;
        Play("a1");
        // Once the game is over, a click must neither change the time nor leave a tile selected.
        Assert.Equal((true, time, false), (controller.gameovertext.enabled, controller.time, controller.adding));
    }

    [Fact]
    public void HighScoreRisesOnlyPastBestAndSurvivesRestart()
    {
        Tile("a1", 1, 1);
        Tile("a2", 1, 1);
        Play("a1", "a2");
        Assert.Equal("High Score: 150", Shown("highscoretext"));
        Tile("b1", 1, 1);
        Tile("b2", 1, 1);
        Play("b1", "b2", "restart");
        Assert.Equal((0f, 1f, "High Score: 200"), (Program.combiner.points, Program.combiner.streak, Shown("highscoretext")));
        Assert.InRange(Program.combiner.time, 29f, 30f);
    }
}
