/*
 * Drives the game through Program's Start and Run just as the console host does, then checks the
 * returned status lines, the captured console output and the state of objects found in the engine.
 * Every test begins with Start, Play or Main, each of which clears the engine's object list and
 * rebuilds the menu. Play loads a level and runs one more frame. Place teleports the player
 * relative to a tagged object. Printed puts the console lines a command writes in front of its
 * status line.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Program;
using Object = UnityEngine.Object;

// One class, so that the tests run one at a time: the engine's state is static.
public class GameTests
{
    readonly StringWriter output = new();

    /// <summary>
    /// xUnit builds a new instance for each test, so each test gets its own writer, and the sound
    /// lines printed by PlayOneShot end up in it.
    /// </summary>
    public GameTests() { Console.SetOut(output); }

    static PlayerController Player => Object.FindObjectOfType<PlayerController>();
    static Vector3 Position => Player.transform.position;
    /// <summary>
    /// Unlike FindObjectOfType, this also finds inactive objects, which is how it still sees the
    /// hidden ControlImage. It gives null once every object with that tag has been destroyed.
    /// </summary>
    static GameObject Find(string tag) => Engine.objects.FirstOrDefault(g => g.tag == tag);

    static void Play(int level)
    {
        Start();
        Run("play " + level);
        // After play N the level objects exist but have not woken, because Frame builds a scene
        // after its updates. This extra frame runs their Awake and Start.
        Run("wait 1");
    }

    static void Place(string tag, float dx = 0, float dy = 0)
    {
        Player.transform.position = Find(tag).transform.position + new Vector3(dx, dy, 0);
    }

    string Printed(string command)
    {
        output.GetStringBuilder().Clear();
        var screen = Run(command);
        return output + screen;
    }

    static string DieInThePit()
    {
        // Puts the player's centre 1.1 above Deep's centre at -9.5. Its bottom then hangs 0.1
        // above Deep's top at -9, so it drops onto it.
        Place("Deep", 0, 1.1f);
        return Run("wait 120");
    }

    [Fact]
    public void MenuLoadsTheLevelAndTheTimeTrial()
    {
        Start();
        Assert.Equal("scene 1 player 0.00 0.50 alive x3 x0", Run("play 1"));
        QualitySettings.vSyncCount = 1;
        Application.targetFrameRate = 30;
        Run("wait 1");
        // Both values are set before the level's first Awake and Start frame and are expected to
        // be overwritten during it.
        Assert.Equal((0, 60), (QualitySettings.vSyncCount, Application.targetFrameRate));
        Start();
        Assert.Equal("scene 2 player 0.00 0.50 alive x3 x0 Time: 100", Run("play 2"));
    }

    [Fact]
    public void ExitInTheMenuEndsTheProgram()
    {
        Console.SetIn(new StringReader("exit\nplay 1\n"));
        Main();
        // A single status line shows that Main stopped reading after exit and left play 1 unread.
        Assert.Equal("scene 0" + Environment.NewLine, output.ToString());
    }

    [Fact]
    public void RunMovesAndTurnsOnTheGroundOnlyAndTheCameraFollows()
    {
        Play(1);
        Run("right 25");
        Assert.InRange(Position.x, 0.3f, 1);
        Assert.True(Player.animator.GetBool("move"));
        var camera = Object.FindObjectOfType<CamaraControler>().transform.position;
        Assert.Equal((Position.x, Position.y, 0f), (camera.x, camera.y, camera.z));
        Run("left 50");
        Assert.True(Position.x < 0);
        Assert.Equal(-1, Player.transform.localScale.x);

        Run("jump");
        Run("wait 5");
        var body = Player.GetComponent<Rigidbody2D>();
        var speed = body.velocity.x;
        Run("right 10");
        Assert.Equal((speed, -1f), (body.velocity.x, Player.transform.localScale.x));
    }

    [Fact]
    public void JumpLiftsFromTheGroundOnlyUntilItLands()
    {
        Play(1);
        Assert.Contains("sound jump", Printed("jump"));
        Assert.True(Player.animator.GetBool("jump"));
        Run("wait 10");
        Assert.True(Position.y > 1.5f);
        Assert.DoesNotContain("sound", Printed("jump"));
        Run("wait 100");
        Assert.Equal(0.5f, Position.y, 0.01f);
        Assert.False(Player.animator.GetBool("jump"));
    }

    [Fact]
    public void CherriesCountAndTheControlHintHides()
    {
        Play(1);
        Run("right 60");
        Assert.False(Find("ControlImage").activeSelf);
        Assert.Matches("^sound coin\n.* x1$", Printed("right 40").ReplaceLineEndings("\n"));
        Assert.EndsWith(" x2", Run("right 100"));
        Assert.Null(Find("Cherry"));
    }

    /// <summary>
    /// Each offset starts the player just clear of its killer. For Spikes the player's left edge is
    /// at 22.3, 0.05 right of the spikes' edge at 22.25. For Deep its bottom is 0.5 above Deep's
    /// top, so gravity brings the contact.
    /// </summary>
    [Theory]
    [InlineData("Spikes", 0.8f, 0.25f)]
    [InlineData("Enemy", 1.2f, -0.1f)]
    [InlineData("Deep", 0, 1.5f)]
    [InlineData("PoisonCherry", 0.8f, 0)]
    public void KillersKill(string killer, float dx, float dy)
    {
        Play(1);
        Place(killer, dx, dy);
        Assert.Matches("sound hurt\n.* dead ", Printed("left 20").ReplaceLineEndings("\n"));
        Assert.True(Player.animator.GetBool("Die"));
        Assert.False(Player.animator.GetBool("IsAlive"));
    }

    [Fact]
    public void DeadPlayerStandsStillThenRespawnsWithALifeLess()
    {
        Play(1);
        Place("Spikes", -1, 0.25f);
        Run("right 10");
        var x = Position.x;
        Run("left 20");
        Assert.Equal(x, Position.x);
        // 100 frames are enough to respawn at SpawnPoint (0, 0.5) with one life gone, so x3
        // becomes x2.
        Assert.Equal("scene 1 player 0.00 0.50 alive x2 x0", Run("wait 100"));
    }

    [Fact]
    public void CheckPointBecomesTheRespawn()
    {
        Play(1);
        Place("CheckPoint");
        Run("wait 1");
        DieInThePit();
        Assert.Equal(11, Position.x, 0.01f);
    }

    [Fact]
    public void LastLifeEndsInGameOverAndEscapeGoesToTheMenu()
    {
        Play(1);
        DieInThePit();
        DieInThePit();
        // Three pit deaths use up all three lives. GAMEOVER only now appears because its parent
        // panel has become active.
        Assert.EndsWith(" dead x0 x0 GAMEOVER", DieInThePit());
        Assert.Equal("scene 0", Run("esc"));
    }

    [Fact]
    public void EndPointFinishesAndInputDoesNothingAfter()
    {
        Play(1);
        Place("EndPoint", -1, -0.5f);
        Assert.EndsWith(" x3 x0 FINISHED", Run("right 30"));
        Run("wait 50");
        var x = Position.x;
        Assert.DoesNotContain("sound", Printed("jump"));
        Run("left 20");
        Assert.Equal(x, Position.x);
        Place("Cherry");
        Assert.EndsWith(" x0 FINISHED", Run("wait 2"));
        Assert.Equal("scene 0", Run("esc"));
    }

    [Fact]
    public void EnemyPatrolsAndDiesOnItsWeakPoint()
    {
        Play(1);
        var enemy = Find("Enemy");
        var sprite = enemy.GetComponent<SpriteRenderer>();
        // 226 frames are 4.52 seconds at 0.02 each.
        Run("wait 226");
        Assert.Equal(13, enemy.transform.position.x, 0.05f);
        Assert.True(sprite.flipX);
        Run("wait 150");
        Assert.Equal(19, enemy.transform.position.x, 0.05f);
        Assert.False(sprite.flipX);

        // The player's centre lands at the enemy's y plus 1.7, so its bottom sits 0.1 above the
        // WeakPoint's top and it falls onto the weak point, not the enemy's body.
        Place("Enemy", 0, 1.7f);
        Run("wait 10");
        Assert.Null(Find("WeakPoint"));
        Assert.True(Player.isalive);
    }

    [Fact]
    public void TimeTrialCountsDownWhileThePlayerLivesAndRuns()
    {
        Play(2);
        // 50 frames of 0.02 seconds make one second, so the timer drops one step for each wait 50.
        Assert.EndsWith(" Time: 99", Run("wait 50"));
        Assert.EndsWith(" Time: 98", Run("wait 50"));
        Place("Deep", 0, 1.1f);
        var dead = Run("wait 10");
        Assert.Contains(" dead ", dead);
        // While the player is dead, the whole status line, timer included, stays the same for 80
        // frames.
        Assert.Equal(dead, Run("wait 80"));
        Run("wait 20");
        Object.FindObjectOfType<GameModeTimeTrail>().levelTimer = 0;
        Assert.Contains(" dead ", Run("wait 2"));
    }
}
