/*
 * Builds both scenes in code and registers their build methods with SceneManager, so loading a
 * scene by name runs the matching method. The menu gets a Play button whose click calls
 * CallScene.changeScene. The main scene creates each event asset once and hands the same instance
 * to every raiser and listener; that shared instance is the only thing that connects mental
 * health, player, audio manager, doors, stimulus, selector and both minigames. Private serialized
 * fields are filled by reflection through Set, and each response is wired through Listen.
 */
using System.Collections.Generic;
using System.Reflection;
using GameEvents;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The scenes, built in code as the editor's scene files and the Inspector would set them up, and
/// listed with the SceneManager as the build settings list them.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // These names are the ones LoadScene takes. Program loads "Menu" first, and loading a name
        // that is not registered here only logs an error.
        SceneManager.Register("Menu", Menu);
        SceneManager.Register("MainScene", MainScene);
    }

    static void Menu()
    {
        var callScene = new GameObject("Menu").AddComponent<CallScene>();
        // The "click Play" command finds this object by name and invokes onClick, which calls
        // changeScene on the Menu object.
        new GameObject("Play").AddComponent<Button>().onClick.AddListener(callScene.changeScene);
    }

    static void MainScene()
    {
        // Each call makes a new, unconnected instance, so raiser and listener share an event only
        // because the same variable is passed to both.
        var change = Asset<FloatGameEvent>("MentalHealthChange");
        var updated = Asset<FloatGameEvent>("MentalHealthUpdated");
        var maxed = Asset<GameEvent>("MentalHealthMaxed");
        var launched = Asset<GameEvent>("MiniGameLaunched");
        var over = Asset<GameEvent>("MiniGameOver");

        var mentalHealth = new GameObject("MentalHealth").AddComponent<MentalHealth>();
        mentalHealth.MentalHealthUpdated = updated;
        mentalHealth.MentalHealthMaxed = maxed;
        // MentalHealth applies each change raised on MentalHealthChange, clamps the level to
        // 0..100 and raises MentalHealthUpdated. On arriving at 100 it also raises
        // MentalHealthMaxed; the player, the audio manager and the breathing game listen to these
        // two events below.
        Listen(mentalHealth, change, mentalHealth.OnMentalHealthChange);

        var player = Place("Player", 0, -20).AddComponent<PlayerController>();
        // Stimuli compares the entering collider's tag with "Player", and a component's tag is its
        // GameObject's tag, so this makes the player's circle count.
        player.tag = "Player";
        // The body is what lets the player's circle touch trigger circles, because the engine
        // tests only pairs where at least one side has a Rigidbody2D.
        player.gameObject.AddComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeRotation;
        Circle(player, 0.5f, false);
        player.gameObject.AddComponent<Animator>();
        player.gameObject.AddComponent<AudioSource>().loop = true;
        player.gameObject.AddComponent<SpriteRenderer>();
        for (int i = 0; i < 3; i++)
            Set(player, "_heartBeating" + i, Clip("HeartBeating" + i, 1));
        player.FaceAnim = new GameObject("Face").AddComponent<Animator>();
        player.Speed = 1;
        Listen(player, updated, player.OnMentalHealthUpdated);
        Listen(player, maxed, player.OnPlayerLosingHisShit);

        // The interior is placed at (0, -20), the same point as the player, so the player starts
        // at the interior.
        var houseInterior = Place("HouseInterior", 0, -20).transform;
        var camera = new GameObject("Camera").AddComponent<CameraFollow>();
        camera.Player = player.transform;
        camera.HouseInterior = houseInterior;
        camera.Smooth = 0.3f;
        // ExitDoor at (4, -20), inside the interior, leads to the Street at (0, 2); FrontDoor at
        // (0, 0) leads to the interior and is stored as the player's Home. Both doors get
        // MentalHealthChange as TotalRelax.
        Door("ExitDoor", 4, -20, Place("Street", 0, 2).transform, player, change);
        player.Home = Door("FrontDoor", 0, 0, houseInterior, player, change);

        // The overlay starts fully transparent, with alpha 0.
        var black = new GameObject("Black").AddComponent<Image>();
        black.color = new Color(0, 0, 0, 0);
        new GameObject("OverlayCanvas").AddComponent<OverlayCanvasController>().Black = black;

        var audioManager = new GameObject("AudioManager").AddComponent<AudioManager>();
        audioManager.GetComponent<AudioSource>().loop = true;
        audioManager.HappyHouseClip = Clip("HappyHouse", 30);
        audioManager.AnxietyGameLoop = Clip("AnxietyGameLoop", 30);
        // Constructing the mixer adds it to the engine's mixer list, which is how "show" prints
        // its parameters.
        audioManager.AudioMixer = new AudioMixer { name = "Mixer" };
        Listen(audioManager, updated, audioManager.OnAnxietyUpdated);
        Listen(audioManager, launched, audioManager.OnMiniGameLaunched);
        Listen(audioManager, over, audioManager.OnMiniGameEnded);

        // A trigger circle of radius 3 at (10, 2), with an Anxiety of 10 and MentalHealthChange as
        // its AnxietyEvent.
        var stimulus = Place("Stimulus", 10, 2).AddComponent<AudioStimuli>();
        Circle(stimulus, 3, true);
        stimulus.GetComponent<AudioSource>().clip = Clip("Barking", 2);
        stimulus.DelayBetweenAudioLoop = 1;
        stimulus.Anxiety = 10;
        stimulus.AnxietyEvent = change;

        var npc = Place("NPC", -8, 4).AddComponent<NPCController>();
        npc.WalkSpeed = 1;
        npc.gameObject.AddComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeRotation;
        Circle(npc, 0.5f, false);
        npc.gameObject.AddComponent<Animator>();

        // Adding SliderTimingGame also adds a MovingSlider first, because of its RequireComponent
        // attribute; the next lines fetch that slider.
        var breathing = new GameObject("BreathingGame").AddComponent<BreathingGameHolder>();
        breathing.MentalHealth = mentalHealth;
        breathing.MiniGameOverEvent = over;
        Listen(breathing, updated, breathing.OnMentalValueUpdated);
        breathing._game = new GameObject("BreathingSlider").AddComponent<SliderTimingGame>();
        var minReached = Asset<GameEvent>("BreathedOut");
        var maxReached = Asset<GameEvent>("BreathedIn");
        // The slider's private _valueMinReached and _valueMaxReached fields get the same assets
        // that the game listens to, which links them to OnMinReached and OnMaxReached.
        Set(breathing._game.GetComponent<MovingSlider>(), "_valueMinReached", minReached);
        Set(breathing._game.GetComponent<MovingSlider>(), "_valueMaxReached", maxReached);
        Listen(breathing._game, minReached, breathing._game.OnMinReached);
        Listen(breathing._game, maxReached, breathing._game.OnMaxReached);
        // The slider object is turned off before the first frame, so none of its components wake
        // and its listeners do not register until the object is activated. OnMinReached turns it
        // off again after the last breath.
        breathing._game.gameObject.SetActive(false);

        var circleGame = new GameObject("CircleGame").AddComponent<MakeTheCircleGoRound>();
        circleGame.MiniGameOverEvent = over;
        circleGame.UpdateMentalHealthEvent = change;
        circleGame.MentalHealth = mentalHealth;
        circleGame.Curve = circleGame.gameObject.AddComponent<BezierCurve>();
        // Seven points make (7 - 1) / 3 = 2 cubic segments. The first runs from (30, 30) to (30,
        // 40) with control points at x = 36 and reaches x = 34.5 at its middle; the second returns
        // through x = 24, which closes a loop around (30, 35).
        circleGame.Curve.Points = new[] { new Vector3(30, 30), new Vector3(36, 30), new Vector3(36, 40), new Vector3(30, 40),
            new Vector3(24, 40), new Vector3(24, 30), new Vector3(30, 30) };
        // The hover circle starts on the curve's first point, (30, 30), and has a trigger radius
        // of 1.
        circleGame.MainCircle = Place("HoverCircle", 30, 30).AddComponent<HoverCircle>();
        circleGame.MainCircle.CircleGame = circleGame;
        Circle(circleGame.MainCircle, 1, true);
        // These are bare objects; the holder and Yay start inactive.
        circleGame.first = new GameObject("First");
        circleGame.second = new GameObject("Second");
        circleGame.holder = new GameObject("CircleHolder");
        circleGame.yay = new GameObject("Yay");
        circleGame.holder.SetActive(false);
        circleGame.yay.SetActive(false);

        var selector = new GameObject("MiniGameSelector").AddComponent<MiniGameSelector>();
        selector.player = player;
        selector.MentalHealthLevel = mentalHealth;
        selector.MiniGameLaunched = launched;
        // Both minigames hold the shared MiniGameOver event, which the selector and the audio
        // manager listen to.
        selector.MiniGames = new List<MiniGame> { breathing, circleGame };
        // The three bands of the mental level are 0 to 33 (value 20), 33 to 66 (50) and 66 to 101
        // (80); the last Upper of 101 keeps the top level, 100, inside a band.
        selector.ProbabilityRanges = new Ranges
        {
            RangeSortedList = new List<Range>
            {
                new Range { Lower = 0, Upper = 33, Value = 20 },
                new Range { Lower = 33, Upper = 66, Value = 50 },
                new Range { Lower = 66, Upper = 101, Value = 80 },
            }
        };
        Listen(selector, over, selector.OnMiniGameOver);
    }

    /// <summary>
    /// Returns the door's transform so that the front door can become the player's Home.
    /// </summary>
    static Transform Door(string name, float x, float y, Transform destination, PlayerController player, FloatGameEvent totalRelax)
    {
        var door = Place(name, x, y).AddComponent<HomeSwitch>();
        Circle(door, 1, true);
        door.Destination = destination;
        door.Player = player.transform;
        door.TotalRelax = totalRelax;
        return door.transform;
    }

    static GameObject Place(string name, float x, float y)
    {
        var gameObject = new GameObject(name);
        gameObject.transform.position = new Vector3(x, y);
        return gameObject;
    }

    /// <summary>
    /// A trigger circle receives OnTrigger messages and a solid one receives OnCollision messages.
    /// </summary>
    static void Circle(Component on, float radius, bool isTrigger)
    {
        var circle = on.gameObject.AddComponent<CircleCollider2D>();
        circle.radius = radius;
        circle.isTrigger = isTrigger;
    }

    static T Asset<T>(string name) where T : ScriptableObject, new()
    {
        var asset = ScriptableObject.CreateInstance<T>();
        asset.name = name;
        return asset;
    }

    /// <summary>
    /// 44100 mono samples per second, so the clip lasts the given seconds; for example,
    /// Clip("HappyHouse", 30) lasts 30 s.
    /// </summary>
    static AudioClip Clip(string name, int seconds) => AudioClip.Create(name, seconds * 44100, 1, 44100, false);

    /// <summary>Sets a private [SerializeField], as the Inspector does.</summary>
    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

    /// <summary>
    /// The listener goes on the responding object itself, so it registers when that object is
    /// enabled and drops out when it is disabled. As a result, the breathing game's responses fire
    /// only while that game is active.
    /// </summary>
    static void Listen(Component on, GameEvent gameEvent, UnityAction response)
    {
        var listener = on.gameObject.AddComponent<GameEventListener>();
        listener.Event = gameEvent;
        listener.Response = new UnityEvent();
        listener.Response.AddListener(response);
    }

    /// <summary>
    /// Works like the overload above, for events that carry a float, such as the mental level.
    /// </summary>
    static void Listen(Component on, FloatGameEvent gameEvent, UnityAction<float> response)
    {
        var listener = on.gameObject.AddComponent<FloatGameEventListener>();
        listener.Event = gameEvent;
        listener.Response = new UnityEvent<float>();
        listener.Response.AddListener(response);
    }
}
