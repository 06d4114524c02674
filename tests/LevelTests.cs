/*
 * Plays the intro, walking, sprinting, jumping, the camera, and the F, G and Escape keys through
 * Play, then checks the trace and the scene left behind. VideoController.firstPlay is static and
 * outlives a run, so each test that depends on it sets it first; Play.Level sets it to true before
 * putting the intro ahead of the input.
 */
using UnityEngine;
using Xunit;

public class LevelTests
{
    static GameObject Player => GameObject.Find("Player");
    static Animator Tibu => GameObject.Find("Tibu").GetComponent<Animator>();
    static bool GameActive => GameObject.Find("GameState").GetComponent<GameState>().gameActive;

    [Fact]
    public void ReturnStepsThroughTheVideosAndTheGameStartsOnlyWhenVideoFiveHasEnded()
    {
        VideoController.firstPlay = true;
        // Four Returns reach video 5, but the run ends 1.5 s later, before that video finishes, so
        // the game is not yet active. Escape during the videos shows no help.
        string output = Play.Run("click=ButtonPlay\n0.5\nEscape\nReturn\nReturn\nReturn\nReturn\n1.5");
        Play.InOrder(output, "Video1 plays", "VideoCanvas shown", "Video1 stops", "Video2 plays", "Video2 stops", "Video3 plays",
            "Video3 stops", "Video4 plays", "Video4 stops", "Video5 plays", "BlackScreen hidden");
        // The video canvas shows 0.4 s after video 1 starts.
        Assert.Equal(0.4f, Play.TimeOf(output, "VideoCanvas shown") - Play.TimeOf(output, "Video1 plays"), 3);
        Assert.DoesNotContain("Help shown", output);
        Assert.False(GameActive);

        // A fifth Return while video 5 plays changes nothing.
        output = Play.Run("click=ButtonPlay\n0.1\nReturn\nReturn\nReturn\nReturn\nReturn\n2.1");
        // Here the run lasts 2.1 s past the last Return, so video 5 ends, the game starts and
        // firstPlay turns false.
        Play.InOrder(output, "Video5 plays", "Video5 stops", "VideoCanvas hidden", "InventoryOverlay shown");
        Assert.True(GameActive);
        Assert.False(VideoController.firstPlay);
    }

    [Fact]
    public void ALaterLoadOfTheLevelSkipsTheIntro()
    {
        VideoController.firstPlay = false;
        // With firstPlay false, one Return past the black screen starts the game without any
        // video.
        string output = Play.Run("click=ButtonPlay\n0.1\nReturn\n0.1");
        Assert.DoesNotContain("Video", output);
        Assert.Contains("BlackScreen hidden", output);
        Assert.Contains("InventoryOverlay shown", output);
        Assert.DoesNotContain("Exception", output);
        Assert.True(GameActive);
    }

    [Fact]
    public void KeysWalkRelativeToTheFacingAndMouseXTurns()
    {
        // MouseX=18 turns the player by 90°, so the last W 1 adds to x rather than z. The z value
        // comes from W 1 and S 0.5 only, and x comes from D, A and the last W.
        Play.Level("W 1\nS 0.5\nD 0.5\nA 0.2\nMouseX=18\nW 1");
        var position = Player.transform.position;
        Assert.Equal(4.55f, position.x, 2);
        Assert.Equal(1.75f, position.z, 2);
        Assert.Equal(90f, Player.transform.rotation.eulerAngles.y, 2);
    }

    [Fact]
    public void SprintNeedsShiftWAndTheGround()
    {
        Play.Level("LeftShift W 1\nLeftShift S 1\nSpace 0.2\nLeftShift W 0.5");
        // A speed set in Update moves the body from the next FixedUpdate on, so each change of speed
        // keeps the old one for a frame: 0.05 m less on the way back and on the way forward.
        Assert.Equal(6f - 0.05f - 3.5f - 0.05f + 1.75f, Player.transform.position.z, 2);
        Assert.Equal(1.2f, Tibu.GetFloat("Sprint"));
    }

    [Fact]
    public void SpaceOnTheGroundJumpsOnceAndTheBodyLands()
    {
        // The second Space comes 0.34 s after the first and must not start another jump. The Jump
        // flag stays on for 0.3 s.
        string output = Play.Level("Space 0.1\n0.04\n0.2\nSpace 1.5");
        Play.InOrder(output, "Tibu Jump = True", "player at (0.00, 1.00, 0.00)", "player at (0.00, 1.10, 0.00)", "Tibu IsGrounded = False",
            "Tibu IsNearGround = True", "Tibu IsGrounded = True", "player at (0.00, 1.00, 0.00)");
        Assert.Equal(0.3f, Play.TimeOf(output, "Tibu Jump = False") - Play.TimeOf(output, "Tibu Jump = True"), 3);
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(output, "Jump = True"));
        Assert.Equal("Friction", Player.GetComponent<CapsuleCollider>().sharedMaterial.name);

        // A run that ends 0.3 s into a jump leaves NoFriction on the capsule, where the landed run
        // above ended with Friction.
        Play.Level("Space 0.3");
        Assert.Equal("NoFriction", Player.GetComponent<CapsuleCollider>().sharedMaterial.name);
    }

    [Fact]
    public void TheCameraPitchFollowsThePointerClampedAndItsYawThePlayer()
    {
        // The two pointer heights give the two ends of the pitch range: 40°, and −25° read back as
        // 335°. The yaw follows the player's 90° turn.
        Play.Level("MouseX=18\nmouse=960,0");
        var angles = GameObject.Find("Main Camera").transform.rotation.eulerAngles;
        Assert.Equal(40f, angles.x, 2);
        Assert.Equal(90f, angles.y, 2);
        Assert.Equal(CursorLockMode.Confined, Cursor.lockState);
        Assert.False(Cursor.visible);

        Play.Level("mouse=960,1080");
        Assert.Equal(360f - 25f, GameObject.Find("Main Camera").transform.rotation.eulerAngles.x, 2);
    }

    [Fact]
    public void TibuWalksForwardAndBackWithStepsAndIdlesAgainstAnObstacle()
    {
        // W 3 runs into an obstacle: the speed drops to 0 and the steps stop while W is still
        // held, leaving the player at z 7.20.
        string output = Play.Level("W 0.5\nS 0.5\n0.1\nW 3");
        Play.InOrder(output, "Tibu Speed = 1", "StepsSound plays", "Tibu Speed = -1", "Tibu Speed = 0", "StepsSound stops",
            "Tibu Speed = 1", "StepsSound plays", "Tibu Speed = 0", "StepsSound stops", "player at (0.00, 1.00, 7.20)");
        Assert.Equal(0f, Tibu.GetFloat("Speed"));
    }

    [Fact]
    public void TheFHintShowsInReachWhereFOpensAndGCloses()
    {
        // The first F is out of reach and opens nothing. After turning and walking 1.4 s, the hint
        // shows, F opens the chest and G closes it, and walking back hides the hint again.
        string output = Play.Level("F\nMouseX=-18\nW 1.4\nF\n0.5\nG\nS 1.4");
        Play.InOrder(output, "FKey visible = True", "Truhe open = True", "Truhe open = False", "Truhe close = True", "FKey visible = False");
        Assert.True(output.IndexOf("Truhe open") > output.IndexOf("FKey visible = True"));
    }

    [Fact]
    public void EscapeShowsAndHidesHelp()
    {
        Play.InOrder(Play.Level("Escape\nEscape"), "Help shown", "Help hidden");
    }
}
