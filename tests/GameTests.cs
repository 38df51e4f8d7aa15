/*
 * Each test starts the built game as its own process with a control scheme, writes every input
 * line at once and checks the printed frame lines with regular expressions. One input line is one
 * frame of 0.1 seconds of game time at scale 1, so runs of empty lines stand for waits.
 */
using System.Diagnostics;
using Xunit;

public class GameTests
{
    /// <summary>
    /// Space starts the level, then four frames hold a and right together.
    /// </summary>
    const string BothOnGoals = "space\na right\na right\na right\na right";

    static string Run(string scheme, params string[] lines)
    {
        var game = Process.Start(new ProcessStartInfo("dotnet", "Game.dll " + scheme) { RedirectStandardInput = true, RedirectStandardOutput = true });
        game.StandardInput.Write(string.Join("\n", lines) + "\n");
        // Closing input ends the game's read loop, so ReadToEnd returns once the game exits.
        game.StandardInput.Close();
        return game.StandardOutput.ReadToEnd();
    }

    [Fact]
    public void GameManagerAndVolumeOutliveTheLevel() =>
        Assert.Matches(@"^GameManager MainMenu.*\n.*\nGameManager HUD[\s\S]*\nGameManager MainMenu.*MasterVol -30 .*\n$", Run("", "SetVolume 0.5", BothOnGoals, new string('\n', 55)));

    [Fact]
    public void SpaceLoadsTheLevelOnlyFromTheHomeMenu()
    {
        Assert.Contains("HUD", Run("", "space"));
        Assert.DoesNotMatch("HUD|Error", Run("", "HomeMenu off", "space"));
    }

    [Fact]
    public void OnlyTheSchemesHintShows()
    {
        Assert.Contains("MainMenu AZERTY HomeMenu", Run("PC_AZERTY", ""));
        Assert.Contains("MainMenu QWERTY HomeMenu", Run("", ""));
    }

    [Fact]
    public void VolumeSliderSetsMasterVolInDecibels() =>
        Assert.Matches("MasterVol -60 .*\n.*MasterVol -30 ", Run("", "SetVolume 0", "SetVolume 0.5"));

    [Fact]
    public void QuitEndsTheProgram() => Assert.Matches("^.*\n$", Run("", "", "Quit", ""));

    [Fact]
    public void EachPlayerMovesWithItsOwnKeys() =>
        Assert.Matches(@"L\(-1,0.16 0,0.03 0\) R\(1,0 .*\n.*L\(-1,0.16 0,0.03 0\) R\(1,0.32 ", Run("", "space", "w", "up"));

    [Fact]
    public void HeldKeysSpeedUpThenStop() =>
        Assert.Matches(@"L\(-0.84,.*\n.*L\(-0.52,.*\n.*L\(-0.06,0 0.15,0 -90.*\n.*L\(-0.06,0 0.14,0 0\)", Run("", "space", "d", "d", "d", ""));

    [Fact]
    public void VictoryNeedsEachPlayerOnItsOwnGoal()
    {
        // Left leaves its goal for the right one, and walks back once right is on it.
        var output = Run("", "space", "a\na\na\na\n", "d\nd\nd\nd\nd\nd\n", "right\nright", "a\na\na\na\na", new string('\n', 55));
        // Exactly one output line is the bare word Victory.
        Assert.Single(output.Split('\n'), "Victory");
        Assert.Matches(@"\nVictory\n.*L\(-2.4,[\s\S]*alpha 0.5 [\s\S]*MainMenu.*\n$", output);
    }

    [Fact]
    public void EscapeHaltsTheLevelAndItsFadeUntilPressedAgain() =>
        Assert.Matches(@"^.*time 1 [\s\S]*alpha 0.5 \| time 0 .*\n.*L\(-2.5,0 .*alpha 0.5 \| time 0 .*\n.*\n.*alpha 0.6 \| time 1 ",
            Run("", "escape", BothOnGoals, new string('\n', 16), "escape", "a", "escape", ""));

    [Fact]
    public void GammaSliderSetsTheShaderGlobal() => Assert.Contains("gamma 1.8", Run("", "SetGamma 1.8"));
}
