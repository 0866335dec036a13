/*
 * Plays the game through Play.Main with scripted input and checks the screens it prints: the key
 * join, spawning, triggers, packer stretching, the clock, scoring, game over, restart and notices
 * for lines that cannot be played. Run feeds the lines in as standard input and splits the output
 * into screens. Furniture counts the pieces shown on one screen, and Packer1Offsets reads the
 * scene that the last Run left behind. The engine's scene and the console are shared, so the tests
 * run one at a time.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The engine's scene is one, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// One frame with all seven keys held joins every packer and starts the game, and a first piece
    /// of furniture spawns at once.
    /// </summary>
    const string Join = "0.02 q w e r t z u";

    /// <summary>Plays the lines from the start; entry 0 is the first screen, entry i what line i printed.</summary>
    static string[] Run(params string[] lines)
    {
        var output = new StringWriter();
        Console.SetIn(new StringReader(string.Join("\n", lines)));
        Console.SetOut(output);
        Play.Main();
        // Split on a blank line, the output gives one entry per screen. Anything printed while a
        // line plays, such as a sound or a notice, comes at the start of that line's entry.
        return output.ToString().Split("\n\n");
    }

    static int Furniture(string screen)
    {
        // Each spawned piece prints with "(Clone)" after its name, so this counts the furniture on
        // one screen.
        return Regex.Matches(screen, @"\(Clone\): ").Count;
    }

    static float[] Packer1Offsets()
    {
        // Reads the live scene, so it checks only the Run just before it.
        var packer = GameObject.Find("Packer1");
        return new[] { packer.GetComponent<EdgeCollider2D>().offset.y, packer.GetComponent<PolygonCollider2D>().offset.y };
    }

    [Fact]
    public void EachKeyPressedOnceInAnyOrderJoinsAndTheSeventhStartsTheGame()
    {
        var screens = Run("0.02 w", "0.02 x", "0.02 q e r t z", "0.02 u");
        Assert.Contains("Keys Text: [q] <color='red'>[w]</color> [e] ", screens[1]);
        Assert.Equal(screens[1], screens[2]);
        Assert.EndsWith("<color='red'>[z]</color> [u] ", screens[3]);
        Assert.DoesNotContain("TextScore", screens[3]);
        Assert.DoesNotContain("Keys Text", screens[4]);
        Assert.Contains("TextScore: ", screens[4]);
        Assert.Contains("TextTime: ", screens[4]);
    }

    [Fact]
    public void FurnitureSpawnsAtOnceThenEveryFiveSecondsUntilGameOver()
    {
        // Join spawns one piece. The next 4.98 seconds bring the total to 5, so the following 0.02
        // spawns a second piece and 5 more seconds a third. After 60 seconds the game is over, and
        // 10 more seconds add no piece.
        var screens = Run(Join, "4.98", "0.02", "5", "60", "10");
        Assert.Matches(@"\n(Chair|Table|Wardrobe)\(Clone\): gravity 1, velocity \(0\.00, 0\.00\)", screens[1]);
        Assert.Equal(new[] { 1, 1, 2, 3 }, screens.Skip(1).Take(4).Select(Furniture));
        // A name without "(Clone)" would mean a template was in play.
        Assert.DoesNotMatch(@"(Chair|Table|Wardrobe): ", string.Join("", screens));
        Assert.Contains("Final Score", screens[5]);
        Assert.Equal(Furniture(screens[5]), Furniture(screens[6]));
    }

    [Fact]
    public void FurnitureFloatsRightInTheSpawnTriggerAndFallsWhenItLeaves()
    {
        // Entering sets gravity to 0 and a velocity of 1.5 to the right. Leaving gives gravity
        // back and keeps the velocity.
        var screens = Run(Join, "enter SpawnPoint", "exit SpawnPoint");
        Assert.Contains("(Clone): gravity 0, velocity (1.50, 0.00)", screens[2]);
        Assert.Contains("(Clone): gravity 1, velocity (1.50, 0.00)", screens[3]);
    }

    [Fact]
    public void HoldingAKeyStretchesItsPackerToHighAndReleasingShrinksItBackToLow()
    {
        // After the join and one idle frame, holding q for 5 seconds plays exactly one sound and
        // stretches only Packer1 to PackerMid at scale 1.04. Holding it for 10 seconds reaches
        // PackerHigh. Releasing shrinks it through PackerMid back to PackerLow, with its collider
        // offsets back at 0.
        var screens = Run(Join, "0.02", "5 q");
        var sound = Assert.Single(Regex.Matches(string.Join("", screens), @"Sound: Dwarf[12] at pitch (\S+)"));
        Assert.InRange(float.Parse(sound.Groups[1].Value), 0.75f, 1.1f);
        Assert.Contains("Packer1: PackerMid 1.04", screens[3]);
        Assert.Contains("Packer2: PackerLow 1.00", screens[3]);
        Assert.Equal(new[] { 0.84f, 0.84f }, Packer1Offsets());

        screens = Run(Join, "0.02", "10 q");
        Assert.Contains("Packer1: PackerHigh 1.00", screens[3]);
        Assert.Equal(new[] { 1.57f, 1.57f }, Packer1Offsets());

        screens = Run(Join, "0.02", "10 q", "0.02", "10");
        Assert.Contains("Packer1: PackerMid 1.49", screens[4]);
        Assert.Contains("Packer1: PackerLow 1.00", screens[5]);
        Assert.Equal(new[] { 0f, 0f }, Packer1Offsets());
    }

    [Fact]
    public void TheClockCountsDownFromSixtyRoundedUp()
    {
        var screens = Run(Join, "1.5");
        // About 58.5 seconds are left, and rounded up they show as 59s.
        Assert.Contains("TextScore: 0\nTextTime: 59s", screens[2]);
    }

    [Fact]
    public void FurnitureInTheTargetScoresAPointAndBonusTime()
    {
        var screens = Run(Join, "enter Target");
        // One point, plus 5 seconds added to the 60, and the piece is gone.
        Assert.Contains("TextScore: 1\nTextTime: 65s", screens[2]);
        Assert.Equal(0, Furniture(screens[2]));
    }

    [Fact]
    public void TheKillZoneRemovesFurnitureWithoutAPoint()
    {
        var screens = Run(Join, "enter BadSpawnKiller");
        Assert.Contains("TextScore: 0\nTextTime: 60s", screens[2]);
        Assert.Equal(0, Furniture(screens[2]));
    }

    [Fact]
    public void BelowZeroSecondsTheGameOverPanelShowsAndTheClockAndKeysStop()
    {
        // 64.48 seconds leave the clock just above zero, and the next frame takes it below. After
        // that the clock stays within a frame of zero, a held key neither stretches a packer nor
        // plays a sound, and a further score does not change the final score.
        var screens = Run(Join, "enter Target", "64.48", "0.02", "1 q", "enter Target");
        Assert.DoesNotContain("Final Score", screens[3]);
        Assert.Contains("Final Score: 1", screens[4]);
        Assert.Contains("Final Score: 1", screens[5]);
        Assert.Contains("Final Score: 1", screens[6]);
        Assert.Contains("Packer1: PackerLow 1.00", screens[5]);
        Assert.DoesNotContain("Sound", screens[5]);
        Assert.InRange(GameObject.Find("GameController").GetComponent<GameScript>().Time, -0.03f, 0f);
    }

    [Fact]
    public void RestartLoadsTheSceneAfresh()
    {
        // After restart the join prompt shows again with no key marked. Holding all seven keys for
        // 0.1 seconds starts a fresh game at score 0 and 60s.
        var screens = Run(Join, "enter Target", "65", "restart", "0.1 q w e r t z u");
        Assert.EndsWith("Keys Text: [q] [w] [e] [r] [t] [z] [u] ", screens[4]);
        Assert.DoesNotContain("Final Score", screens[4]);
        Assert.Contains("TextScore: 0\nTextTime: 60s", screens[5]);
    }

    [Fact]
    public void LinesThatCannotBePlayedSaySoAndPlayGoesOn()
    {
        // With no join, there is no furniture, Nowhere does not exist and no game over panel is
        // shown. Each notice comes before the unchanged screen, and the join prompt is still there
        // at the end.
        var screens = Run("enter Target", "enter Nowhere", "restart", "jump");
        Assert.StartsWith("There is no furniture in play.\n", screens[1]);
        Assert.StartsWith("There is no Nowhere in play.\n", screens[2]);
        Assert.StartsWith("There is no game over panel on screen.\n", screens[3]);
        Assert.StartsWith("Type SECONDS", screens[4]);
        Assert.Contains("Keys Text: [q]", screens[4]);
    }
}
