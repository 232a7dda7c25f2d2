using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Resets the engine's stand-in and loads MainScene through the start's scene code.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Load("MainScene");
    }

    protected static void Load(string scene)
    {
        Engine.Reset();
        UnityEngine.Random.InitState(7);
        Scenes.Register();
        SceneManager.LoadScene(scene);
        // Two frames of 0.02 s let the loaded scene run before a test looks at it.
        Engine.Run(0.04f);
    }

    protected static PlayerController Player => PlayerController.Instance;

    protected static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

    protected static float Level => Find<MentalHealth>().GetValue();

    protected static void Change(float value) => Find<AudioStimuli>().AnxietyEvent.Raise(value);

    protected static void Walk(float horizontal, float vertical, float seconds)
    {
        Input.SetAxis("Horizontal", horizontal);
        Input.SetAxis("Vertical", vertical);
        Engine.Run(seconds);
        // The axes go back to zero so later frames get no input.
        Input.SetAxis("Horizontal", 0);
        Input.SetAxis("Vertical", 0);
    }

    /// <summary>Holds Space until the slider is at the top, then lets it fall to the bottom.</summary>
    protected static void Breathe()
    {
        Input.SetKey(KeyCode.Space, true);
        Engine.Run(2.7f);
        Input.SetKey(KeyCode.Space, false);
        Engine.Run(5.2f);
    }

    protected static float Mixer(string name)
    {
        Find<AudioManager>().AudioMixer.GetFloat(name, out float value);
        return value;
    }

    protected static bool RunUntil(Func<bool> done, float seconds)
    {
        // The final done() reports whether the condition held, not whether time ran out; 5 seconds
        // allows about 250 frames.
        for (float t = 0; t < seconds && !done(); t += Time.deltaTime) Engine.Step();
        return done();
    }

    /// <summary>Starts the circle game as the selector does; returns the count of its game-over raises.</summary>
    protected static Func<int> PlayCircleGame(MakeTheCircleGoRound game)
    {
        var over = Counter(game.MiniGameOverEvent);
        Find<MiniGameSelector>().StartCoroutine(game.Play());
        return over;
    }

    protected static Func<int> Counter(GameEvent gameEvent)
    {
        int count = 0;
        var listener = new GameObject("Counter").AddComponent<GameEventListener>();
        listener.Event = gameEvent;
        listener.Response = new UnityEvent();
        listener.Response.AddListener(() => count++);
        Engine.Step();
        // The returned function reads the count when it is called, so it sees raises that happen
        // after Counter returns.
        return () => count;
    }
}
