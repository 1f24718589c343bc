/*
 * Runs the example end to end through Program, typing the same text commands a player would and
 * reading back the one-line status with fields for game, score, lives, controls and badge, while
 * Host advances time. The constructor resets Host before each test. Tests share
 * GameManager.singleton and Program.shown, so they cannot run side by side. Play starts a run and
 * waits past the start delay and the transition, then hands back the live microgame so a test can
 * inspect its fields.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// the stand-in's state is shared
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// the GameManager and the microgames, played through the example's scenes as a player would
public class SessionTests
{
    /// <summary>
    /// xUnit builds a new instance for every test, so resetting here keeps each test from seeing
    /// the run the previous test left behind.
    /// </summary>
    public SessionTests()
    {
        Host.Reset();
    }

    // starts the example and waits until the first microgame is loaded and the transition is over
    private static T Play<T>(params string[] names) where T : Microgame
    {
        // With no names the run plays only T, so Play<Baseball>() plays Baseball; Play<Microgame>
        // must pass names because the base type is not a playable name.
        Program.Start(names.Length > 0 ? names : new[] { typeof(T).Name });
        // 7.5 seconds is past the transition; the transition test shows Space presses at 6.5
        // seconds still do not score.
        Host.Run(7.5f);
        // The cast throws if another microgame is shown, which can only happen when names lists
        // other games.
        return (T)Program.shown;
    }

    private static void Has(string part)
    {
        // Contains is a substring check, so callers pass a run of adjacent fields such as "lives
        // 2" without pinning the rest.
        Assert.Contains(part, Program.Status());
    }

    [Fact]
    public void Start_loads_the_first_microgame_after_the_delay_and_shows_its_controls()
    {
        Program.Start("MapGame", "Baseball");
        Host.Run(1.9f);
        // At 1.9 seconds nothing is loaded yet and the counters are still at their start values.
        Assert.Equal("game none | score 0 | lives 3 | controls none | badge none", Program.Status());
        Host.Run(4.5f);
        // Either game may come first, so the pattern accepts MapGame with arrows or Baseball with
        // space.
        Assert.Matches(@"^game (MapGame \| .* controls arrows|Baseball \| .* controls space) \|", Program.Status());
    }

    [Fact]
    public void Win_scores_shows_the_badge_speeds_time_and_loads_the_next_microgame()
    {
        var game = Play<Baseball>();
        for (int i = 0; i < 8; i++)
        {
            Program.Command("Space");
        }
        Assert.Equal("game Baseball | score 1 | lives 3 | controls space | badge win", Program.Status());
        // After the first win Time.timeScale reads 1.01, compared to five decimal places.
        Assert.Equal(1.01f, Time.timeScale, 5);
        Program.Command("wait 5");
        // shown is a UnityEngine.Object, so its bool conversion checks it is set; the next game
        // must be a new instance even if it is Baseball again.
        Assert.True(Program.shown && Program.shown != game);
        Has("badge none");
    }

    [Fact]
    public void Loss_takes_a_life_and_shows_the_loss_badge_when_BefriendGame_runs_out_of_time()
    {
        Play<BefriendGame>();
        // Without input, BefriendGame loses within 4 seconds and the badge switches to loss.
        Program.Command("wait 4");
        Assert.Equal("game BefriendGame | score 0 | lives 2 | controls none | badge loss", Program.Status());
        // 9.5 seconds covers the next transition and another BefriendGame time limit, taking a
        // second life.
        Program.Command("wait 9.5");
        Has("lives 1 | controls none | badge loss");
        // the last life lost ends the run: no next game loads
        Program.Command("wait 9.5");
        // Kept so Assert.Same can show that 15 more seconds replace nothing.
        var last = Program.shown;
        Program.Command("wait 15");
        Assert.Same(last, Program.shown);
        Has("lives 0 | controls none | badge loss");
    }

    [Fact]
    public void Rounds_play_every_microgame_then_shuffle_again_one_difficulty_up_for_DifficultyEvents()
    {
        // Each call makes a fresh DifficultyEvents and steps once, so its events fire for the
        // difficulty at that moment; the string records which listeners ran.
        string Fired()
        {
            var events = new GameObject("events").AddComponent<DifficultyEvents>();
            string fired = "";
            events.defaultEvent.AddListener(() => fired += "default");
            events.easyEvents.AddListener(() => fired += "easy");
            events.mediumEvents.AddListener(() => fired += "medium");
            events.hardEvents.AddListener(() => fired += "hard");
            Host.Step();
            return fired;
        }

        string first = Play<Microgame>("BefriendGame", "HeartGame").GetType().Name;
        Assert.Equal("easy", Fired());
        Program.Command("wait 9");
        // Sorting makes the check order-free: in the first round each of the two games is played
        // once.
        Assert.Equal(new[] { "BefriendGame", "HeartGame" }, new[] { first, Program.shown.GetType().Name }.OrderBy(n => n));
        // The second game still belongs to the first round, difficulty 0.
        Assert.Equal(0, GameManager.singleton.currentDifficulty);
        Program.Command("wait 6");
        // Once both have played, the next round starts one difficulty up.
        Assert.Equal(1, GameManager.singleton.currentDifficulty);
        Assert.Equal("medium", Fired());
        // Setting the field directly shows that difficulty 2 maps to the hard events.
        GameManager.singleton.currentDifficulty = 2;
        Assert.Equal("hard", Fired());
        Host.Reset();
        // After a reset only the default event fires.
        Assert.Equal("default", Fired());
    }

    [Fact]
    public void Escape_quits_and_ends_the_example()
    {
        // Console is redirected so Main reads scripted commands and its printed lines can be
        // counted; finally restores stdout even if Main throws.
        var stdout = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        Console.SetIn(new StringReader("wait 1\nEscape\nwait 1\n"));
        try
        {
            Program.Main(new[] { "Baseball" });
        }
        finally
        {
            Console.SetOut(stdout);
        }
        Assert.True(Application.quitCalled);
        // Counts the status lines Main printed, those starting with "game ".
        Assert.Equal(2, output.ToString().Split('\n').Count(line => line.StartsWith("game ")));
    }

    [Fact]
    public void A_win_in_a_transition_is_ignored_and_a_microgame_finishes_once()
    {
        Program.Start("Baseball");
        // 6.5 seconds is past the start delay but still inside the transition.
        Host.Run(6.5f);
        Assert.True(Program.shown);
        for (int i = 0; i < 8; i++)
        {
            Program.Command("Space");
        }
        Has("score 0 | lives 3 | controls space | badge none");
        Program.Command("wait 1");
        // One second later, with the transition over, the run shows the win.
        Assert.Equal("game Baseball | score 1 | lives 3 | controls space | badge win", Program.Status());
        Host.Reset();
        var game = Play<Baseball>();
        int finishes = 0;
        game.WinEvent.AddListener(() => finishes++);
        game.LoseEvent.AddListener(() => finishes++);
        game.Win();
        game.Lose();
        game.Win();
        // Only the first of Win, Lose, Win fires an event, and score and lives change once.
        Assert.Equal(1, finishes);
        Has("score 1 | lives 3");
    }

    [Fact]
    public void A_control_symbol_that_is_not_set_is_skipped()
    {
        Program.Start("MapGame");
        // Clearing spaceSymbol before MapGame shows checks that a null symbol is skipped and the
        // arrow symbol still turns on.
        GameManager.singleton.spaceSymbol = null;
        Host.Run(2.5f);
        Assert.True(GameManager.singleton.arrowSymbol.gameObject.activeSelf);
    }

    [Fact]
    public void AlarmClock_ticks_with_dots_then_rings_and_snooze_wins()
    {
        var clock = Play<AlarmClock>();
        bool dots = false, noDots = false;
        // The 600-step bound makes a clock that never rings fail instead of looping; the loop ends
        // once alarmTime shows.
        for (int i = 0; i < 600 && !clock.alarmTime.gameObject.activeSelf; i++)
        {
            Host.Step();
            dots |= clock.alarmDots.gameObject.activeSelf;
            noDots |= !clock.alarmDots.gameObject.activeSelf;
        }
        // The dots blinked: they were seen both shown and hidden before the alarm.
        Assert.True(dots && noDots);
        Assert.False(clock.asleepTime.gameObject.activeSelf);
        Program.Command("Space");
        Has("score 1");
    }

    [Fact]
    public void AlarmClock_loses_to_a_snooze_before_the_alarm_and_to_no_snooze()
    {
        Play<AlarmClock>();
        // Space before the alarm rings loses at once.
        Program.Command("Space");
        Has("lives 2 | controls space | badge loss");
        Host.Reset();
        Play<AlarmClock>();
        // With no Space, 8 seconds outlasts the time limit.
        Program.Command("wait 8");
        Has("lives 2");
    }

    [Fact]
    public void Baseball_space_moves_the_robot_and_steps_its_sprite_and_the_ball_arriving_first_loses()
    {
        var game = Play<Baseball>();
        Program.Command("Space");
        // One press moves the robot to x -3.75 and steps its sprite to the second frame.
        Assert.Equal(-3.75f, game.robot.position.x, 3);
        Assert.Same(game.robotSprites[1], game.robotSprite.sprite);
        Program.Command("wait 4");
        // After 4 seconds the ball has reached x 5 and the game is lost.
        Assert.Equal(5f, game.ball.position.x, 3);
        Has("lives 2");
    }

    [Fact]
    public void BirdGame_pushes_the_bird_right_flaps_on_space_and_loses_at_its_time_limit()
    {
        var game = Play<BirdGame>();
        Assert.True(game.bird.velocity.x > 0);
        float falling = game.bird.velocity.y;
        Program.Command("Space");
        // A flap raises vertical velocity by more than 4 over the falling speed.
        Assert.True(game.bird.velocity.y > falling + 4);
        Program.Command("wait 0.1");
        Assert.Same(game.flapSprite, game.birdSprite.sprite);
        Program.Command("wait 0.6");
        // The flap sprite shows 0.1 seconds in and is back to normal by 0.7 seconds.
        Assert.Same(game.normalSprite, game.birdSprite.sprite);
        Program.Command("wait 8");
        Has("lives 2");
    }

    [Fact]
    public void CellPhoneGame_moves_the_phone_and_a_click_wins_on_homeButton_only()
    {
        var game = Play<CellPhoneGame>();
        Vector3 position = game.phone.position;
        Quaternion rotation = game.phone.rotation;
        // One step changes both x and rotation z, so the phone moves and turns each frame.
        Host.Step();
        Assert.NotEqual(position.x, game.phone.position.x);
        Assert.NotEqual(rotation.z, game.phone.rotation.z);
        // A collider at (2, 2) that is not homeButton: clicking it leaves score 0, while the click
        // at the origin wins.
        new GameObject("screen").AddComponent<Collider>().transform.position = new Vector3(2, 2);
        Program.Command("click 2 2");
        Has("score 0");
        Program.Command("click 0 0");
        Has("score 1");
    }

    [Fact]
    public void DogGame_space_once_the_dog_turns_bad_wins_and_withdraws_the_hand_without_the_bone()
    {
        var game = Play<DogGame>();
        Assert.Equal(0f, game.hand.position.y, 3);
        // Steps at most 600 times, waiting for badDog to show.
        for (int i = 0; i < 600 && !game.badDog.gameObject.activeSelf; i++)
        {
            Host.Step();
        }
        Program.Command("Space");
        Assert.False(game.bone.gameObject.activeSelf);
        Program.Command("wait 0.6");
        Assert.Equal(3f, game.hand.position.y, 3);
        // The escape sound plays exactly once.
        Assert.Single(game.escapeSound.played);
        Has("score 1");
    }

    [Fact]
    public void DogGame_loses_to_an_early_space_and_to_the_bite()
    {
        var game = Play<DogGame>();
        Program.Command("Space");
        Program.Command("wait 0.6");
        // An early Space still pulls the hand back to y 3, but it counts as a loss.
        Assert.Equal(3f, game.hand.position.y, 3);
        Has("score 0 | lives 2");
        Host.Reset();
        game = Play<DogGame>();
        int bites = 0;
        game.handBiteEvent.AddListener(() => bites++);
        Program.Command("wait 7");
        // Without input the dog bites once within 7 seconds.
        Assert.Equal(1, bites);
        Has("lives 2");
    }

    [Fact]
    public void HeartGame_changes_the_cursor_and_reverts_it_when_it_loses_at_its_time_limit()
    {
        var game = Play<HeartGame>();
        Assert.Same(game.cursorOverrideTexture, Cursor.texture);
        Program.Command("wait 4");
        // Losing restores the default cursor texture.
        Assert.Same(game.defaultCursorTexture, Cursor.texture);
        Has("lives 2");
    }

    [Fact]
    public void HoardGame_moves_and_turns_the_hand_to_its_end_and_loses_at_its_time_limit()
    {
        var game = Play<HoardGame>();
        Assert.InRange(game.Hand.position.x, -3.9f, 3.9f);
        Program.Command("wait 4");
        // By 4 seconds the hand has reached x 4 and matches HandEndPosition's rotation.
        Assert.Equal(4f, game.Hand.position.x, 3);
        Assert.Equal(game.HandEndPosition.rotation.z, game.Hand.rotation.z, 3);
        Has("lives 2");
    }

    [Fact]
    public void MaintainGame_space_swings_the_hammer_with_a_cooldown_and_drives_the_nail_until_it_wins()
    {
        var game = Play<MaintainGame>();
        // A constant 0 curve keeps the finger clear of the hammer; the next test uses 1 to make it
        // a finger hit.
        game.fingerPositionCurve = new AnimationCurve(new Keyframe(0, 0));
        Program.Command("Space");
        Assert.Single(game.hammerSound.played);
        Assert.Equal(1f, game.hammer.position.y, 3);
        // One hit puts the hammer at y 1 and drives the nail to y 0.5.
        Assert.Equal(0.5f, game.Nail.position.y, 3);
        Program.Command("Space");
        // A second press during the cooldown plays no sound.
        Assert.Single(game.hammerSound.played);
        Program.Command("wait 0.6");
        // After 0.6 seconds the cooldown is over and this hit finishes the nail.
        Program.Command("Space");
        Has("score 1");
    }

    [Fact]
    public void MaintainGame_loses_to_a_hit_on_the_finger_and_at_its_time_limit()
    {
        var game = Play<MaintainGame>();
        game.fingerPositionCurve = new AnimationCurve(new Keyframe(0, 1));
        Program.Command("Space");
        Has("lives 2");
        Host.Reset();
        Play<MaintainGame>();
        Program.Command("wait 4");
        Has("lives 2");
    }

    [Fact]
    public void MapGame_arrows_drive_the_robot_at_speed_until_the_time_limit_stops_it_and_loses()
    {
        var game = Play<MapGame>();
        Program.Command("LeftArrow 0.5");
        // Half a second of LeftArrow puts the robot at x -2.5, within 0.1.
        Assert.Equal(-2.5f, game.robot.position.x, 1);
        Program.Command("LeftArrow 4");
        // At the time limit the robot's x velocity is zeroed and the game is lost.
        Assert.Equal(0f, game.robot.velocity.x);
        Has("lives 2");
    }

    [Fact]
    public void PlaneLanding_follows_its_curve_pulls_up_on_space_and_wins_by_lasting()
    {
        var game = Play<PlaneLanding>();
        // Height lies on the line from (-8, 3) to (8, -3): at x 0 the expected y is 3 - 6 * 8 / 16
        // = 0.
        Assert.Equal(3f - 6f * (game.plane.position.x + 8f) / 16f, game.plane.position.y, 2);
        float spin = game.plane.angularVelocity;
        Assert.True(spin < 0);
        Program.Command("Space");
        // Space raises the angular velocity by more than 4 over its negative starting value.
        Assert.True(game.plane.angularVelocity > spin + 4);
        Program.Command("wait 9");
        Has("score 1");
    }

    [Fact]
    public void PlanetGame_spins_the_robot_the_arrows_push_it_and_it_loses_at_its_time_limit()
    {
        var game = Play<PlanetGame>();
        Assert.True(game.robot.angularVelocity > 0);
        Program.Command("UpArrow 1");
        // One second of UpArrow pushes y velocity above 2 while the robot keeps spinning.
        Assert.True(game.robot.velocity.y > 2);
        Program.Command("wait 3");
        Has("lives 2");
    }

    [Fact]
    public void SandwichGame_arrows_slide_the_plate_easing_into_speed_and_it_wins_by_lasting()
    {
        var game = Play<SandwichGame>();
        Program.Command("RightArrow 0.1");
        float first = game.plate.position.x;
        Program.Command("RightArrow 0.1");
        Assert.InRange(first, 0.01f, 0.25f);
        // The plate moves between 0.01 and 0.25 in the first 0.1 seconds and farther than that in
        // the next 0.1, so it speeds up instead of moving at a fixed rate.
        Assert.True(game.plate.position.x - first > first);
        Program.Command("wait 9");
        Has("score 1");
    }
}
