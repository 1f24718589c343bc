using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

// the components, each put on an object and run by the stand-in host
public class ComponentTests
{
    public ComponentTests()
    {
        // xUnit makes a new instance per test, so each test starts from a reset host
        Host.Reset();
    }

    private static Transform At(string name, float x, float angle = 0f)
    {
        var transform = new GameObject(name).transform;
        transform.position = new Vector3(x, 0);
        transform.rotation = Quaternion.Euler(0, 0, angle);
        return transform;
    }

    [Fact]
    public void ChooseRandom_invokes_one_event_at_random_at_start_or_on_choose_and_nothing_without_choices()
    {
        var chooser = new GameObject("chooser").AddComponent<ChooseRandom>();
        int[] calls = new int[3];
        chooser.choices = Enumerable.Range(0, 3).Select(i => new UnityEvent()).ToArray();
        for (int i = 0; i < 3; i++)
        {
            // copy the index, since every lambda would otherwise share the loop variable and see 3
            // once the loop ends
            int choice = i;
            chooser.choices[i].AddListener(() => calls[choice]++);
        }
        chooser.OnStart = true;
        Host.Step();
        Assert.Equal(1, calls.Sum());
        // with three equally likely choices, the chance that one is never picked in 30 calls is
        // about 3 × (2/3)^30 ≈ 1.6e-5
        for (int i = 0; i < 29; i++)
        {
            chooser.Choose();
        }
        Assert.Equal(30, calls.Sum());
        Assert.All(calls, count => Assert.True(count > 0));
        // with no choices set, Choose must not throw
        new GameObject("empty").AddComponent<ChooseRandom>().Choose();
    }

    [Fact]
    public void CollisionEvent_invokes_its_event_when_a_2D_collision_begins()
    {
        var target = new GameObject("target");
        target.AddComponent<Collider2D>();
        int hits = 0;
        target.AddComponent<CollisionEvent>().collisionEvent.AddListener(() => hits++);
        var ball = At("ball", -3).gameObject;
        ball.AddComponent<Collider2D>();
        var body = ball.AddComponent<Rigidbody2D>();
        // with no gravity the ball stays on y = 0 and meets the target
        body.gravityScale = 0;
        body.velocity = new Vector2(3, 0);
        // at 3 units a second from x = -3, the ball is at -1.5 after 0.5 s and has passed x = 0
        // after 1.5 s
        Host.Run(0.5f);
        Assert.Equal(0, hits);
        Host.Run(1f);
        // the count staying at 1 shows the event fires when contact begins, not on every step of
        // it
        Assert.Equal(1, hits);
    }

    [Fact]
    public void CutsceneSkipper_loads_the_next_scene_on_its_key_only()
    {
        bool loaded = false;
        Host.scenes[4] = () => loaded = true;
        var skipper = new GameObject("skipper").AddComponent<CutsceneSkipper>();
        skipper.buildIndex = 4;
        // a second with no key pressed must not load the scene
        Host.Run(1f);
        Assert.False(loaded);
        Host.Press(KeyCode.Space);
        Host.Step();
        Assert.True(loaded);
    }

    [Fact]
    public void RandomActive_activates_one_choice_at_random_and_skips_one_that_is_not_set()
    {
        var active = new GameObject("active").AddComponent<RandomActive>();
        active.choices = new[] { At("a", 0), At("b", 0) };
        foreach (var choice in active.choices)
        {
            choice.gameObject.SetActive(false);
        }
        active.Choose();
        Assert.Single(active.choices, choice => choice.gameObject.activeSelf);
        // a null entry must be skipped without throwing
        active.choices = new Transform[] { null };
        active.Choose();
    }

    [Fact]
    public void RandomAudio_plays_a_clip_of_its_list_on_trigger_and_on_enable_only_when_set()
    {
        var speaker = new GameObject("speaker");
        var audio = speaker.AddComponent<RandomAudio>();
        audio.source = speaker.AddComponent<AudioSource>();
        audio.clips.Add(new AudioClip { name = "a" });
        audio.clips.Add(new AudioClip { name = "b" });
        // toggling active runs OnEnable, which plays nothing while onEnable is false
        speaker.SetActive(false);
        speaker.SetActive(true);
        Assert.Empty(audio.source.played);
        audio.onEnable = true;
        speaker.SetActive(false);
        speaker.SetActive(true);
        audio.Trigger();
        // one clip from the re-enable and one from Trigger
        Assert.Equal(2, audio.source.played.Count);
        Assert.All(audio.source.played, clip => Assert.Contains(clip, audio.clips));
    }

    [Fact]
    public void RandomPosition_moves_its_object_to_the_position_and_rotation_of_a_random_choice()
    {
        var mover = new GameObject("mover").AddComponent<RandomPosition>();
        mover.choices = new[] { At("left", -2, 30), At("right", 2, 60) };
        mover.OnStart = true;
        Host.Step();
        // the choices differ in x, so x tells which one was chosen, and the rotation must come
        // from that same one
        var chosen = mover.choices.Single(c => c.position.x == mover.transform.position.x);
        Assert.Equal(chosen.rotation.z, mover.transform.rotation.z);
    }

    [Fact]
    public void Shaker_follows_its_curves_scaled_by_intensity_and_paced_by_speed()
    {
        var shaker = new GameObject("shaker").AddComponent<Shaker>();
        // X returns its input and Y its negation, so subtracting Time.time leaves the offset the
        // shaker adds to the time
        shaker.ShakeX = new AnimationCurve(new Keyframe(0, 0), new Keyframe(100, 100));
        shaker.ShakeY = new AnimationCurve(new Keyframe(0, 0), new Keyframe(100, -100));
        Host.Step();
        float xOffset = shaker.transform.localPosition.x - Time.time;
        float yOffset = -shaker.transform.localPosition.y - Time.time;
        shaker.SetIntensity(3);
        shaker.SetSpeed(2);
        Host.Step();
        // with intensity 3 and speed 2, x = 3 × (2t + offset)
        Assert.Equal(3 * (Time.time * 2 + xOffset), shaker.transform.localPosition.x, 3);
        Assert.Equal(-3 * (Time.time * 2 + yOffset), shaker.transform.localPosition.y, 3);
    }
}
