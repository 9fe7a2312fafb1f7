/*
 * xUnit tests that drive the game with the same text commands the console takes, then check the
 * scripts' fields and the stub's sound, animation and screen flags. The constructor reloads the
 * scene before each test, so every test begins at the start screen with no logs, while the stub's
 * frame count keeps rising across tests.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    static LeafScript leaf => Game.leaf;
    static LogicScript logic => Game.logic;
    /// <summary>
    /// Queried anew on each use and only over active objects, so it counts the live log clones and
    /// never the prefab.
    /// </summary>
    static GameObject[] logs => GameObject.FindGameObjectsWithTag("Log");

    public GameTests() => Game.load();

    static void run(params string[] commands)
    {
        // Asserting each result makes a misspelt command fail the test instead of being ignored.
        foreach (var command in commands) Assert.True(Game.command(command));
    }

    // Starts and keeps the leaf in the band until the first log is on screen.
    static void startUntilLog()
    {
        run("start");
        // Three cycles of one held frame and 29 free frames make 90 frames, 1.5 s at 1/60 s a
        // frame.
        for (int i = 0; i < 3; i++) run("hold 1", "wait 29");
    }

    [Fact]
    public void StartScreenFreezesLeafAndIgnoresSpace()
    {
        Assert.True(logic.backgroundMusic.isPlaying && logic.startScreen.activeSelf);
        Assert.False(logic.scoreText.gameObject.activeSelf || logic.gameOverScreen.activeSelf);
        run("hold 100");
        // After 100 held frames the leaf has not moved, so neither Space nor the stub's gravity
        // acts on it before start.
        Assert.Equal(0, leaf.transform.position.y);
        Assert.Equal(2.5f, leaf.flyUpForce);
        Assert.Empty(logs);
    }

    [Fact]
    public void StartMakesLeafAliveAndFalling()
    {
        run("start", "wait 10");
        Assert.False(logic.startScreen.activeSelf);
        Assert.True(logic.scoreText.gameObject.activeSelf && leaf.leafAlive);
        Assert.True(leaf.myRigidBody.velocity.y < 0);
    }

    [Fact]
    public void SpaceLiftsLeafUntilReleaseAndFlyingEndsHalfASecondLater()
    {
        run("start", "hold 20");
        Assert.True(leaf.transform.position.y > 0.5f);
        Assert.Equal(2.6f, leaf.flyUpForce, 3);
        Assert.True(leaf.animator.GetBool("Flying") && leaf.jumpSound.isPlaying && leaf.flyingParticles.isEmitting);
        // One frame after release the lift and effects are back to rest, but Flying holds for 28
        // more frames and clears on the 30th, half a second at 60 frames a second.
        run("wait 1");
        Assert.Equal(2.5f, leaf.flyUpForce);
        Assert.False(leaf.jumpSound.isPlaying || leaf.flyingParticles.isEmitting);
        run("wait 28");
        Assert.True(leaf.animator.GetBool("Flying"));
        run("wait 1");
        Assert.False(leaf.animator.GetBool("Flying"));
    }

    [Fact]
    public void SpawnerPlacesLogInItsHeightRange()
    {
        startUntilLog();
        var log = Assert.Single(logs).transform.position;
        Assert.InRange(log.x, 6f, 7.5f);
        Assert.InRange(log.y, -0.8f, 1f);
    }

    [Fact]
    public void LogMovesLeftUntilDestroyedPastDeadZone()
    {
        var output = new StringWriter();
        // The stub's Debug.Log writes to the console, so redirecting it catches the message
        // printed when a log is destroyed.
        Console.SetOut(output);
        startUntilLog();
        var x = logs[0].transform.position.x;
        run("wait 20");
        // A shift of 1 unit over 20 frames, a third of a second, means the log moves at 3 units a
        // second.
        Assert.Equal(x - 1, logs[0].transform.position.x, 3);
        run("wait 300");
        Assert.Empty(logs);
        Assert.Contains("Log Destroyed!", output.ToString());
    }

    [Fact]
    public void PassingGapScoresPoint()
    {
        startUntilLog();
        run("pass");
        Assert.Equal("1", logic.scoreText.text);
        Assert.True(Game.pointSound.isPlaying);
    }

    [Fact]
    public void NoPointAfterGameOverOrFromOtherLayers()
    {
        startUntilLog();
        // A collider on a new object keeps the default layer 0, not the leaf's layer 3, so it must
        // score nothing.
        logs[0].SendMessage("OnTriggerEnter2D", new GameObject("Stone").AddComponent<Collider2D>());
        run("hit", "pass");
        Assert.Equal("0", logic.scoreText.text);
    }

    [Fact]
    public void LeavingBandEndsRun()
    {
        run("start", "wait 40");
        Assert.False(leaf.leafAlive || logic.backgroundMusic.isPlaying || logic.scoreText.gameObject.activeSelf);
        Assert.Equal("Your Final Score: 0", logic.finalScore.text);
        Assert.True(logic.gameOverScreen.activeSelf && logic.gameOverSound.isPlaying);
    }

    [Fact]
    public void HitOrTopOfBandEndsRun()
    {
        run("start", "hit");
        Assert.True(logic.gameOverScreen.activeSelf);
        // Holding Space for 60 frames after a restart lifts the leaf past the top of the band,
        // which ends the run as well.
        run("restart", "start", "hold 60");
        Assert.True(logic.gameOverScreen.activeSelf);
    }

    [Fact]
    public void RestartBringsBackStartScreen()
    {
        startUntilLog();
        run("pass", "restart");
        Assert.True(logic.startScreen.activeSelf);
        Assert.Equal("0", logic.scoreText.text);
        Assert.Empty(logs);
    }

    [Fact]
    public void ExitQuitsPlayer()
    {
        run("exit");
        Assert.False(logic.startScreen.activeSelf);
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void BackgroundOffsetGrowsWithTime()
    {
        var offset = Game.background.material.mainTextureOffset.x;
        run("wait 60");
        Assert.Equal(offset + 0.1f, Game.background.material.mainTextureOffset.x, 4);
    }
}
