// the example does the engine's part for the stand-in in stubs/: it builds the scenes that the Unity project
// would hold, runs the frames and reads typed commands, one a line: a key name with optional seconds to hold it,
// "click X Y" or "wait SECONDS"; after each it prints one status line
using System;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    // the microgame on screen
    public static Microgame shown;

    // build index i + 1: each microgame, the controls it reads and its scene
    private static readonly (string name, string controls, Func<Microgame> build)[] games =
    {
        ("AlarmClock", "space", () =>
        {
            var game = Add<AlarmClock>("AlarmClock");
            game.snoozeKey = KeyCode.Space;
            game.asleepTime = At("asleepTime");
            game.alarmTime = At("alarmTime");
            game.alarmDots = At("alarmDots");
            game.tickLength = 1f;
            return game;
        }),
        ("Baseball", "space", () =>
        {
            var game = Add<Baseball>("Baseball");
            game.startPosition = At("startPosition", -5);
            game.stopPosition = At("stopPosition", 5);
            game.ball = At("ball", -5);
            game.robot = At("robot", -5);
            game.robotSprite = game.robot.gameObject.AddComponent<SpriteRenderer>();
            game.robotSprites = new[] { new Sprite { name = "run1" }, new Sprite { name = "run2" } };
            game.distancePerPress = 0.125f;
            return game;
        }),
        ("BefriendGame", "none", () => Add<BefriendGame>("BefriendGame")),
        ("BirdGame", "space", () =>
        {
            var game = Add<BirdGame>("BirdGame");
            game.bird = Body("bird", -6, 0, 1);
            game.birdSprite = game.bird.gameObject.AddComponent<SpriteRenderer>();
            game.normalSprite = new Sprite { name = "bird" };
            game.flapSprite = new Sprite { name = "flap" };
            game.initialXForce = 120f;
            game.flapForce = 300f;
            Target("nest", 6, 0, game);
            return game;
        }),
        ("CellPhoneGame", "mouse", () =>
        {
            var game = Add<CellPhoneGame>("CellPhoneGame");
            Add<Camera>("Camera").transform.position = new Vector3(0, 0, -10);
            // the phone is its home button, never more than a quarter from (0, 0)
            game.phone = Add<Collider>("homeButton").transform;
            game.xPosition = game.yPosition = game.zRotation = Wave();
            game.phoneScale = 1f;
            game.minX = game.minY = -0.25f;
            game.maxX = game.maxY = 0.25f;
            game.minAngle = -15f;
            game.maxAngle = 15f;
            return game;
        }),
        ("DogGame", "space", () =>
        {
            var game = Add<DogGame>("DogGame");
            game.hand = At("hand", 0, 3);
            game.handStart = At("handStart", 0, 3);
            game.handEnd = At("handEnd");
            game.bone = At("bone");
            game.goodDog = At("goodDog", 0, -1);
            game.badDog = At("badDog", 0, -1);
            game.badDog.gameObject.SetActive(false);
            game.escapeSound = Add<AudioSource>("escapeSound");
            return game;
        }),
        ("HeartGame", "none", () =>
        {
            var game = Add<HeartGame>("HeartGame");
            game.cursorOverrideTexture = new Texture2D { name = "heart" };
            game.defaultCursorTexture = new Texture2D { name = "arrow" };
            return game;
        }),
        ("HoardGame", "none", () =>
        {
            var game = Add<HoardGame>("HoardGame");
            game.Hand = At("Hand", -4);
            game.HandStartPosition = At("HandStartPosition", -4);
            game.HandEndPosition = At("HandEndPosition", 4);
            game.HandEndPosition.rotation = Quaternion.Euler(0, 0, 90);
            game.HandPositionCurve = Curve(0, 1);
            return game;
        }),
        ("MaintainGame", "space", () =>
        {
            var game = Add<MaintainGame>("MaintainGame");
            game.hitCooldown = 0.5f;
            game.Nail = At("Nail", 0, 1);
            game.NailUpPosition = At("NailUpPosition", 0, 1);
            game.NailDownPosition = At("NailDownPosition");
            game.hammer = At("hammer", 1, 3);
            game.hammerUpPosition = At("hammerUpPosition", 1, 3);
            game.hammerDownPosition = At("hammerDownPosition", 0, 1);
            game.hammerPositionCurve = Curve(0, 1);
            game.hammerSound = Add<AudioSource>("hammerSound");
            game.finger = At("finger", 2);
            game.fingerSafePosition = At("fingerSafePosition", 2);
            game.fingerInDangerPosition = At("fingerInDangerPosition");
            game.fingerPositionCurve = Wave();
            return game;
        }),
        ("MapGame", "arrows", () =>
        {
            var game = Add<MapGame>("MapGame");
            game.robot = Body("robot", 0, 0, 0);
            Target("treasure", 5, 0, game);
            return game;
        }),
        ("PlaneLanding", "space", () =>
        {
            var game = Add<PlaneLanding>("PlaneLanding");
            game.plane = Body("plane", -8, 3, 0);
            game.landingCurve = Curve(1, 0);
            game.minY = -3f;
            game.maxY = 3f;
            return game;
        }),
        ("PlanetGame", "arrows", () =>
        {
            var game = Add<PlanetGame>("PlanetGame");
            game.robot = Body("robot", 0, 0, 0);
            game.initialTorque = 3000f;
            game.forceAmount = 3f;
            Target("planet", 4, 0, game);
            return game;
        }),
        ("SandwichGame", "arrows", () =>
        {
            var game = Add<SandwichGame>("SandwichGame");
            game.plate = Body("plate", 0, 0, 0);
            game.leftMovement = KeyCode.LeftArrow;
            game.rightMovement = KeyCode.RightArrow;
            game.moveSpeed = 5f;
            game.velocityLerp = 5f;
            return game;
        }),
    };

    public static void Main(string[] args)
    {
        Start(args);
        for (string line; !Application.quitCalled && (line = Console.ReadLine()) != null;)
        {
            Command(line);
            Console.WriteLine(Status());
        }
    }

    // registers every scene, then loads scene 0 with the manager that plays the named microgames (all when none)
    public static void Start(params string[] names)
    {
        names = names.Length > 0 ? names : games.Select(g => g.name).ToArray();
        Host.scenes[0] = () => Manager(names);
        for (int i = 0; i < games.Length; i++)
        {
            var build = games[i].build;
            Host.scenes[i + 1] = () => shown = build();
        }
        SceneManager.LoadScene(0);
        Host.Step();
    }

    public static void Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float Number(int i) => words.Length > i ? float.Parse(words[i], CultureInfo.InvariantCulture) : 0f;
        if (words.Length == 0)
        {
            return;
        }
        if (words[0] == "wait")
        {
            Host.Run(Number(1));
        }
        else if (words[0] == "click")
        {
            Host.Click(new Vector3(Number(1), Number(2)));
            Host.Step();
        }
        else if (Enum.TryParse(words[0], out KeyCode key))
        {
            Host.Press(key);
            Host.Step();
            Host.Run(Number(1));
            Host.Release(key);
        }
        else
        {
            Console.WriteLine("unknown command: " + line);
        }
    }

    public static string Status()
    {
        var manager = GameManager.singleton;
        int lives = new[] { manager.life1, manager.life2, manager.life3 }.Count(life => life.activeSelf);
        var controls = new[] { manager.spaceSymbol, manager.arrowSymbol, manager.mouseSymbol }.Where(s => s.gameObject.activeSelf).Select(s => s.gameObject.name);
        string badge = manager.winDisplay.gameObject.activeSelf ? "win" : manager.lossDisplay.gameObject.activeSelf ? "loss" : "none";
        return $"game {(shown ? shown.GetType().Name : "none")} | score {manager.scoreUI.text} | lives {lives} | controls {string.Join(",", controls.DefaultIfEmpty("none"))} | badge {badge}";
    }

    // scene 0: the manager and its UI, kept through scene loads as its children are in Unity
    private static void Manager(string[] names)
    {
        var manager = Add<GameManager>("GameManager");
        manager.FadeImage = Ui<Image>("FadeImage");
        manager.winLossDisplay = Ui<Image>("winLossDisplay");
        manager.winDisplay = Ui<Image>("winDisplay");
        manager.lossDisplay = Ui<Image>("lossDisplay");
        manager.scoreUI = Ui<TextMeshProUGUI>("scoreUI");
        manager.scoreUI.text = "0";
        manager.life1 = Ui<Image>("life1").gameObject;
        manager.life2 = Ui<Image>("life2").gameObject;
        manager.life3 = Ui<Image>("life3").gameObject;
        manager.spaceSymbol = Ui<Image>("space").transform;
        manager.arrowSymbol = Ui<Image>("arrows").transform;
        manager.mouseSymbol = Ui<Image>("mouse").transform;
        foreach (var hidden in new Component[] { manager.winDisplay, manager.lossDisplay, manager.spaceSymbol, manager.arrowSymbol, manager.mouseSymbol })
        {
            hidden.gameObject.SetActive(false);
        }
        foreach (string name in names)
        {
            int i = Array.FindIndex(games, g => g.name == name);
            if (i < 0)
            {
                throw new ArgumentException("no microgame named " + name);
            }
            string controls = games[i].controls;
            manager.levelInfo.Add(new LevelInfo { buildIndex = i + 1, spaceRequired = controls == "space", arrowsRequired = controls == "arrows", mouseRequired = controls == "mouse" });
        }
    }

    private static Transform At(string name, float x = 0f, float y = 0f)
    {
        var transform = new GameObject(name).transform;
        transform.position = new Vector3(x, y);
        return transform;
    }

    private static T Add<T>(string name, float x = 0f, float y = 0f) where T : Component, new()
    {
        return At(name, x, y).gameObject.AddComponent<T>();
    }

    private static T Ui<T>(string name) where T : Component, new()
    {
        var ui = Add<T>(name);
        UnityEngine.Object.DontDestroyOnLoad(ui);
        return ui;
    }

    private static Rigidbody2D Body(string name, float x, float y, float gravityScale)
    {
        var body = Add<Rigidbody2D>(name, x, y);
        body.gravityScale = gravityScale;
        body.gameObject.AddComponent<Collider2D>();
        return body;
    }

    // what the player steers toward: touching it wins
    private static void Target(string name, float x, float y, Microgame game)
    {
        var target = Add<Collider2D>(name, x, y);
        target.radius = 1f;
        target.gameObject.AddComponent<CollisionEvent>().collisionEvent.AddListener(game.Win);
    }

    // keys spread evenly over 0 to 1
    private static AnimationCurve Curve(params float[] values)
    {
        return new AnimationCurve(values.Select((value, i) => new Keyframe(i / (values.Length - 1f), value)).ToArray());
    }

    private static AnimationCurve Wave()
    {
        var wave = Curve(0f, 1f, 0f);
        wave.postWrapMode = WrapMode.Loop;
        return wave;
    }
}
