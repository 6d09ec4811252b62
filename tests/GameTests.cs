/*
 * Drives the game through Game.Main, Game.Step and Engine.Load, then checks the scene index,
 * positions, the static score and speed fields, and the report text. Engine's object list, Input's
 * key sets and the game's static fields are shared by every test. Parallel runs are therefore
 * disabled, and the constructor resets the fields a test can leave changed. Most tests load a
 * scene themselves; the first instead runs Main on scripted console input.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// xUnit builds a new instance per test, so this reset runs before each one.
    /// </summary>
    public GameTests()
    {
        Engine.buildScene = Game.Build;
        // A test that quits leaves isPlaying false, which would stop Main at once.
        Application.isPlaying = true;
        ScoringSystem.score = 0;
        ScoringSystem.time = 0;
        MainMenu.highScore = 0;
        MainMenu.topTime = 0;
    }

    private static GameObject Named(string name)
    {
        return Engine.objects.FirstOrDefault(o => o.name == name);
    }

    private static void AssertAt(float x, float y, float z, Vector3 position)
    {
        Assert.Equal(x, position.x, 2);
        Assert.Equal(y, position.y, 2);
        Assert.Equal(z, position.z, 2);
    }

    private static void Steps(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Game.Step("");
        }
    }

    [Fact]
    public void MenuButtonsOpenTheirScenesAndQuitEndsTheProgram()
    {
        MainMenu.highScore = 3;
        MainMenu.topTime = 1.5f;
        Console.SetIn(new StringReader("LoadTutorial\nReturntoMain\nQuitGame\nStartGame\n"));
        var output = new StringWriter();
        Console.SetOut(output);
        Game.Main();
        // The four lines are the first report and one per line read. QuitGame ends the loop, so
        // StartGame is never read, and the tutorial scene shows no text.
        string[] expected = { "scene 0 | High Score: 3   Time: 1.5", "scene 2", "scene 0 | High Score: 3   Time: 1.5", "scene 0 | High Score: 3   Time: 1.5" };
        Assert.Equal(expected, output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries));

        ScoringSystem.score = 2;
        ScoringSystem.time = 4;
        Game.Step("StartGame");
        // StartGame opens scene 1 and zeroes score and time; ReturntoMain below does the same for
        // scene 0.
        Assert.Equal((1, 0, 0f), (Engine.sceneIndex, ScoringSystem.score, ScoringSystem.time));
        ScoringSystem.score = 2;
        ScoringSystem.time = 4;
        Game.Step("ReturntoMain");
        Assert.Equal((0, 0, 0f), (Engine.sceneIndex, ScoringSystem.score, ScoringSystem.time));
    }

    [Fact]
    public void BeforeTheRunKeysWalkByFacingAndAJumpLandsOnThePlatform()
    {
        Engine.Load(1);
        Transform viking = Named("viking").transform;
        Game.Step("RightArrow");
        Game.Step("W");
        // The right turn makes W move along +x: speed 7 × 0.2 s = 1.4.
        AssertAt(1.4f, 6.5f, 0, viking.position);
        Game.Step("A");
        AssertAt(1.4f, 6.5f, 1.4f, viking.position);
        Game.Step("S");
        Game.Step("D");
        // S and D undo W and A, back to the start's centre.
        AssertAt(0, 6.5f, 0, viking.position);
        Game.Step("UpArrow");
        Assert.True(viking.position.y > 7);
        // Twenty steps (4 s) bring the jump back down onto the start's top at 5.5, with the viking
        // centred at 6.5.
        Steps(20);
        AssertAt(0, 6.5f, 0, viking.position);
    }

    [Fact]
    public void ReturnStartsTheRunAndEveryTenSecondsSpeedsItUp()
    {
        Engine.Load(1);
        Game.Step("Return");
        // Return removes the block, text and fence objects from the scene.
        Assert.Null(Named("block") ?? Named("text") ?? Named("fence"));
        AssertAt(0, 6.5f, 1.4f, Named("viking").transform.position);
        // Ten frames × 0.02 = 0.2 seconds counted in the first step of the run.
        Assert.Equal(0.2f, ScoringSystem.time, 3);

        PlayerMovement pm = Game.Find<PlayerMovement>();
        // At ten seconds both speeds rise by 1, from 7 and 5 to 8 and 6.
        ScoringSystem.time = 10;
        Game.Step("");
        Assert.Equal((8f, 6f), (pm.speed, MonsterMove.speed));

        Game.Step("StartGame");
        // MonsterMove.speed is static, so a new game must set it back to 5.
        Assert.Equal((7f, 5f), (Game.Find<PlayerMovement>().speed, MonsterMove.speed));
    }

    [Fact]
    public void FallingOffThePathEndsTheGame()
    {
        Engine.Load(1);
        Game.Step("Return");
        Steps(5);
        // Scene 3 is game over.
        Assert.Equal(3, Engine.sceneIndex);
    }

    [Fact]
    public void MonsterChasesOnlyDuringTheRunAndCatchingTheVikingEndsTheGame()
    {
        Engine.Load(1);
        Transform monster = Named("monster").transform;
        Game.Step("RightArrow W");
        // The monster stays put until the run starts.
        AssertAt(0, 6.5f, -10, monster.position);
        Game.Step("Return");
        Assert.True(monster.position.x > 0 && monster.position.z > -10);

        // A shield placed on the monster overlaps another trigger and gets OnTriggerEnter, yet it
        // neither scores nor disappears, so only the viking collects shields.
        GameObject shield = MonoBehaviour.Instantiate(Game.Find<SpawnPath>().coin, monster.position, Quaternion.Euler(0, 0, 0));
        Game.Step("");
        Assert.Equal((1, 0), (Engine.sceneIndex, ScoringSystem.score));
        Assert.Contains(shield, Engine.objects);

        monster.position = Named("viking").transform.position;
        Game.Step("");
        Assert.Equal(3, Engine.sceneIndex);
    }

    [Fact]
    public void PathPiecesSpawnApartOnlyDuringTheRunWithAShieldAboveEach()
    {
        // The first piece of this seed turns, to +x.
        UnityEngine.Random.InitState(4);
        Engine.Load(1);
        // Six steps before Return spawn no path piece.
        Steps(6);
        Assert.Null(Named("path"));
        Game.Step("Return");
        // Removing the viking takes its behaviours out of the frame loop, so it cannot fall and
        // end the game while the pieces spawn over 60 steps (12 s).
        MonoBehaviour.Destroy(Named("viking"));
        Steps(60);

        var pieces = Engine.objects.Where(o => o.name == "path").Select(o => o.transform.position).ToList();
        Assert.True(pieces.Count > 10);
        Assert.Equal(pieces.Count, pieces.Distinct().Count());
        // The first piece lies one 7-wide piece from the start at the origin.
        AssertAt(7, 5, 0, pieces[0]);
        for (int i = 1; i < pieces.Count; i++)
        {
            Vector3 step = pieces[i] - pieces[i - 1];
            // Each piece is 7 from the one before, measured along x plus z, so the 7-wide boxes
            // meet edge to edge.
            Assert.Equal(7, Math.Abs(step.x) + Math.Abs(step.z), 3);
        }
        foreach (Vector3 piece in pieces)
        {
            Assert.Contains(Engine.objects, o => o.name == "shield" && o.transform.position.x == piece.x
                && o.transform.position.z == piece.z && o.transform.position.y > piece.y);
        }
    }

    [Fact]
    public void ShieldTouchedByTheVikingScoresAndIsGone()
    {
        Engine.Load(1);
        // Both boxes are 1 wide, so they overlap once |d.z| < 1. The viking walks from z 0 to 1.4,
        // passing z 1, and the shield at z 2 is reached within the step.
        GameObject shield = MonoBehaviour.Instantiate(Game.Find<SpawnPath>().coin, new Vector3(0, 7, 2), Quaternion.Euler(0, 0, 0));
        Game.Step("W");
        Assert.Equal(1, ScoringSystem.score);
        Assert.DoesNotContain(shield, Engine.objects);
    }

    [Fact]
    public void HudShowsScoreAndTime()
    {
        Engine.Load(1);
        ScoringSystem.score = 3;
        ScoringSystem.time = 4.5f;
        Game.Step("");
        Assert.Contains("Score: 3 | Time: 4.5 |", Game.Report());
    }

    [Theory]
    [InlineData(5, 20f, "New High Score!! ", "5   Time: 20")]
    [InlineData(5, 5f, "Good Job!! So close to breaking the high score... ", "3   Time: 10")]
    [InlineData(1, 5f, "Try harder next time... ", "3   Time: 10")]
    public void GameOverJudgesTheRunAgainstTheHighScoreAndZeroesIt(int score, float time, string message, string high)
    {
        MainMenu.highScore = 3;
        MainMenu.topTime = 10;
        ScoringSystem.score = score;
        ScoringSystem.time = time;
        Engine.Load(3);
        Assert.Equal($"scene 3 | Score: {score} | Time: {time} | {message} | High Score: {high}", Game.Report());
        // Showing the game over zeroes the score and time for the next run.
        Assert.Equal((0, 0f), (ScoringSystem.score, ScoringSystem.time));
    }

    [Fact]
    public void CameraMovesTowardItsPlaceBehindAndAboveTheViking()
    {
        Engine.Load(1);
        Game.Step("RightArrow");
        Vector3 camera = Named("camera").transform.position;
        // After a right turn, behind is -x. In one step the camera moves from (0, 11.5, -5) toward
        // x -5 and z 0 without reaching them, and keeps its height.
        Assert.InRange(camera.x, -5, -0.5f);
        Assert.InRange(camera.z, -4.5f, 0);
        Assert.Equal(11.5f, camera.y, 2);
    }
}
