// One test a job, through the start's scenes and commands on the engine's stand-in.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// All tests share the engine's static state; each starts with Play, whose Load clears the objects,
/// while time and quitRequested carry over. xUnit runs the tests of one class one after another.
/// </summary>
public class GameTests
{
    private static PlayerMovement Play(string sceneName)
    {
        if (Engine.buildScenes.Count == 0)
        {
            Scenes.Register();
        }
        Engine.Load(sceneName);
        // One frame runs Start on every active script before the test acts.
        Engine.Frame();
        return Object.FindObjectOfType<PlayerMovement>();
    }

    private static void Do(params string[] commands)
    {
        foreach (var command in commands)
        {
            Program.Command(command);
        }
    }

    private static void Teleport(PlayerMovement player, float x)
    {
        // y = 1 puts the bottom of the player's box on the ground's top; its velocity is kept.
        player.transform.position = new Vector3(x, 1f, 0f);
    }

    private static GameObject[] Off(PlayerMovement player)
    {
        return player.theLevelManager.objectsToReset.Select(o => o.gameObject).Where(o => !o.activeSelf).ToArray();
    }

    [Fact]
    public void TitleMenuStartsLevelZeroOrQuits()
    {
        Play("Menu");
        Do("Start Game");
        Assert.Equal("Level 0", SceneManager.GetActiveScene().name);

        Play("Menu");
        // Cleared first, so the check proves that this press set the flag.
        Engine.quitRequested = false;
        Do("Exit Game");
        Assert.True(Engine.quitRequested);
    }

    [Fact]
    public void PlayerRunsJumpsOnceAndLands()
    {
        var player = Play("Level 0");
        var body = player.GetComponent<Rigidbody2D>();
        // 0.5 s is 25 frames of running from x = 0.
        Do("wait 0.5");
        Assert.Equal(player.moveSpeed, body.velocity.x);
        Assert.True(player.transform.position.x > 3f);

        Do("Jump", "wait 0.3");
        Assert.Equal(PlayerMovement.playerState.Jumping, player.currentState);
        Assert.Equal(player.moveSpeed * 1.5f, body.velocity.x);
        Assert.True(player.jumpSound.isPlaying);
        float rising = body.velocity.y;
        // A press in mid-air must not jump again: velocity.y has to keep falling, and gravity
        // alone takes 9.81 × 0.02 = 0.196 from it each frame.
        Do("Jump");
        Assert.True(body.velocity.y < rising);

        Do("wait 2");
        Assert.Equal(PlayerMovement.playerState.Idle, player.currentState);
        // After landing, the box's bottom is back at y = 0, so its centre is at 1 to two decimals.
        Assert.Equal(1f, player.transform.position.y, 2);
    }

    [Fact]
    public void SlideRunsFasterForItsTime()
    {
        var player = Play("Level 0");
        var body = player.GetComponent<Rigidbody2D>();
        // The press frame plus 5 more, well within the 1 second maxTimeToSlide set in Scenes.
        Do("Slide", "wait 0.1");
        Assert.Equal(PlayerMovement.playerState.Sliding, player.currentState);
        Assert.Equal(player.moveSpeed * 1.5f, body.velocity.x);
        // Either of the two slide sounds may be the one played.
        Assert.Contains(player.slideSounds, s => s.isPlaying);

        Do("wait 1");
        Assert.Equal(PlayerMovement.playerState.Idle, player.currentState);
        Assert.Equal(player.moveSpeed, body.velocity.x);
    }

    [Fact]
    public void ShoutClearsOnlyTheNearCrowd()
    {
        var player = Play("Level 0");
        // 15 before the first crowd at 70 and 55 before the second at 110; crowds[0] is taken as
        // the one at 70.
        Teleport(player, 55f);
        Do("Shout");
        var crowds = player.theLevelManager.objectsToReset.Where(o => o.gameObject.tag == "Crowd").ToArray();
        Assert.False(crowds[0].gameObject.activeSelf);
        Assert.True(crowds[1].gameObject.activeSelf);
        Assert.True(player.shoutSprite.activeSelf);

        Do("wait 0.5");
        Assert.False(player.shoutSprite.activeSelf);
        Assert.Equal(PlayerMovement.playerState.Idle, player.currentState);
    }

    [Fact]
    public void BombSwitchesTheWallOffWithAnExplosion()
    {
        var player = Play("Level 0");
        // The player starts at 35, and the wall spans 44.5 to 45.5.
        Teleport(player, 35f);
        Do("Bomb", "wait 0.5");
        Assert.Equal("Wall", Off(player).Single().tag);
        Assert.True(player.bombExplosion.isPlaying);
        // The bomb template is inactive and so not found; the single DestroyOverTime left is the
        // explosion's copy, which lasts 0.5 s.
        Assert.Empty(Object.FindObjectsOfType<Bomb>());
        Assert.Single(Object.FindObjectsOfType<DestroyOverTime>());

        Do("wait 0.5");
        Assert.Empty(Object.FindObjectsOfType<DestroyOverTime>());
    }

    [Fact]
    public void CameraFollowsAheadOfThePlayer()
    {
        var player = Play("Level 0");
        Do("wait 1.5");
        var camera = Object.FindObjectOfType<CameraController>().transform.position;
        // With followAhead 3 and smoothing 5, the camera is expected after 1.5 s to be between 0.5
        // and 3 ahead, still at its starting height of 2.6.
        Assert.InRange(camera.x - player.transform.position.x, 0.5f, 3f);
        Assert.Equal(2.6f, camera.y, 2);
    }

    [Fact]
    public void CrowdTriggerThrowsASignThatGoes()
    {
        var player = Play("Level 0");
        Teleport(player, 80f);
        // From 80 the player reaches the trigger at 84 to 86 within 0.5 s; the sign copy has no
        // Rigidbody2D, so it stays at exactly y = 7.
        Do("wait 0.5");
        var sign = Object.FindObjectOfType<DestroyOverTime>();
        Assert.Equal("Sign(Clone)", sign.gameObject.name);
        Assert.Equal(7f, sign.transform.position.y);

        // The copy's 1 second timeToDestroy has passed.
        Do("wait 1");
        Assert.Null(Object.FindObjectOfType<DestroyOverTime>());
    }

    [Fact]
    public void DeathTakesALifeAndRespawnResetsTheLevel()
    {
        var player = Play("Level 0");
        var ui = player.theLevelManager.theUIManager;
        Teleport(player, 35f);
        // The same bomb clears the wall; within 4.5 s the player is expected to have lost one life
        // and to be hidden.
        Do("Bomb", "wait 4.5");
        Assert.False(player.gameObject.activeSelf);
        Assert.Equal("X 2", ui.livesText.text);
        Assert.Same(ui.familySprites[1], ui.UISprite.sprite);
        Assert.True(player.deathSound.isPlaying);

        // After the respawn near the start, every reset object, the wall included, is switched
        // back on.
        Do("wait 2");
        Assert.True(player.gameObject.activeSelf);
        Assert.True(player.transform.position.x < 5f);
        Assert.Empty(Off(player));
    }

    [Fact]
    public void GameOverShowsDeathScreenUntilSubmitOrRetry()
    {
        var player = Play("Level 0");
        var levelManager = player.theLevelManager;
        foreach (var retry in new[] { "Submit", "click Retry" })
        {
            // The first death falls into the pit's trigger, the others hit the hazard.
            player.transform.position = new Vector3(128f, 0f, 0f);
            // 12 s is long enough to lose all three lives; the second round starts from the state
            // the first retry left.
            Do("wait 12");
            Assert.True(levelManager.theUIManager.deathScreen.activeSelf);
            Assert.False(levelManager.backgroundMusic.isPlaying);
            Assert.Equal(0, levelManager.livesCount);

            Do(retry);
            Assert.False(levelManager.theUIManager.deathScreen.activeSelf);
            Assert.Equal(3, levelManager.livesCount);
            Assert.True(player.gameObject.activeSelf);
            Assert.True(levelManager.backgroundMusic.isPlaying);
        }
    }

    [Fact]
    public void GoalShowsWinScreenAndSubmitLoadsTheNextLevel()
    {
        var player = Play("Level 0");
        // On the second ground; the goal's trigger spans 159 to 161.
        Teleport(player, 150f);
        Do("wait 1.5");
        Assert.True(player.theLevelManager.theUIManager.winScreen.activeSelf);
        Assert.True(player.theLevelManager.winSound.isPlaying);

        // The load is queued and carried out at the end of the press's frame.
        Do("Submit");
        Assert.Equal("Level 1", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void LastGoalShowsVictoryAndRestartLoadsLevelOne()
    {
        var player = Play("Level 2");
        Teleport(player, 150f);
        // Before the victory screen shows, "click Restart" only prints an error and runs no frame.
        Do("click Restart", "wait 1.5");
        Assert.True(player.theLevelManager.theUIManager.victoryScreen.activeSelf);

        Do("click Restart");
        Assert.Equal("Level 1", SceneManager.GetActiveScene().name);
    }
}
