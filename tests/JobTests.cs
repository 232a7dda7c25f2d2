using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class JobTests : GameTest
{
    [Fact]
    public void PlayOnTheMenuLoadsMainScene()
    {
        // Loading Menu replaces the MainScene the constructor loaded; one frame after the click,
        // Play is gone and the Player exists.
        Load("Menu");
        GameObject.Find("Play").GetComponent<Button>().onClick.Invoke();
        Engine.Step();
        Assert.Null(GameObject.Find("Play"));
        Assert.NotNull(GameObject.Find("Player"));
        // A second load of MainScene must not leave duplicates: the dump Engine.Show writes to
        // Console is captured and must list one Player and one OverlayCanvas.
        SceneManager.LoadScene("MainScene");
        Engine.Run(0.04f);
        var screen = new StringWriter();
        var stdout = Console.Out;
        Console.SetOut(screen);
        Engine.Show();
        // Console is restored before the asserts, so a failure does not leave later output going
        // to the StringWriter.
        Console.SetOut(stdout);
        var lines = screen.ToString().Split('\n');
        Assert.Single(lines, line => line.StartsWith("Player "));
        Assert.Single(lines, line => line.StartsWith("OverlayCanvas "));
    }

    [Fact]
    public void AxesMoveAndTurnThePlayer()
    {
        // Ten frames of full left input put the player at x -0.9, facing left with localScale.x
        // 0.4; moving right flips it to -0.4.
        Walk(-1, 0, 0.2f);
        Assert.Equal(-0.9f, Player.transform.position.x, 2);
        Assert.Equal(0.4f, Player.transform.localScale.x);
        Assert.True(Player.GetComponent<Animator>().GetBool("Walk"));
        Walk(1, 0, 0.1f);
        Assert.Equal(-0.4f, Player.transform.localScale.x);
        // Walk zeroes the axes only after its frames, so one more frame is needed before the Walk
        // flag clears.
        Engine.Step();
        Assert.False(Player.GetComponent<Animator>().GetBool("Walk"));
    }

    [Fact]
    public void CameraSitsInsideAndEasesAfterThePlayerOutside()
    {
        var camera = Find<CameraFollow>().transform;
        // The first 0.3 s keeps the player inside, where the camera stays at x 0; the next 0.3 s
        // takes the player outside, where the camera lags more than 1 unit behind and closes to
        // within 0.1 in 2 s (100 frames).
        Walk(1, 0, 0.3f);
        Assert.Equal(0f, camera.position.x);
        Walk(1, 0, 0.3f);
        Assert.True(Player.IsOutside);
        Engine.Step();
        Assert.True(Vector3.Distance(camera.position, Player.transform.position) > 1);
        Engine.Run(2);
        Assert.True(Vector3.Distance(camera.position, Player.transform.position) < 0.1f);
    }

    [Fact]
    public void DoorsMoveThePlayerCutToBlackAndRelax()
    {
        // Going 0.6 s to the right passes the door: the player lands outside at y 2, the level is
        // 1 and the black overlay is fully opaque.
        Walk(1, 0, 0.6f);
        Assert.True(Player.IsOutside);
        Assert.Equal(2f, Player.transform.position.y);
        Assert.Equal(1f, Level);
        Assert.Equal(1f, OverlayCanvasController.Instance.Black.color.a);
        // After 40 is added, walking down through the door puts the player inside near y -20 and
        // resets the level to 0; the black image is off within 2 s.
        Change(40);
        Walk(0, -1, 0.2f);
        Assert.False(Player.IsOutside);
        Assert.InRange(Player.transform.position.y, -21f, -19f);
        Assert.Equal(0f, Level);
        Engine.Run(2);
        Assert.False(OverlayCanvasController.Instance.Black.gameObject.activeSelf);
    }

    [Fact]
    public void BlackFadeFadesOutHoldsAndFadesBack()
    {
        var overlay = OverlayCanvasController.Instance;
        // The three times add up to 2 s: at 0.25 s the alpha is partway, at 0.75 s the hold has
        // begun, and by 2.25 s the image is off.
        overlay.StartCoroutine(overlay.BlackFade(0.5f, 1f, 0.5f));
        Engine.Run(0.25f);
        Assert.InRange(overlay.Black.color.a, 0.3f, 0.7f);
        Engine.Run(0.5f);
        Assert.True(overlay.InBlackness);
        Engine.Run(1.5f);
        Assert.False(overlay.Black.gameObject.activeSelf);
    }

    [Fact]
    public void AnxietyStaysOnItsScaleAndPanicsOncePerArrivalAtOneHundred()
    {
        var face = Player.FaceAnim.Triggers;
        // The level stays within 0 to 100: -20 from the start gives 0, and 150 then 10 give 100
        // with a single Panic, since the second raise finds it already at the top.
        Change(-20);
        Assert.Equal(0f, Level);
        Change(150);
        Change(10);
        Assert.Equal(100f, Level);
        Assert.Single(face, "Panic");
        // Dropping to 70 and climbing back to 100 is a new arrival, so Panic fires a second time.
        Change(-30);
        Assert.Equal(70f, Level);
        Assert.Equal("AnxietyGameLoop", Find<AudioManager>().GetComponent<AudioSource>().clip.name);
        Change(30);
        Assert.Equal(2, face.FindAll(t => t == "Panic").Count);
    }

    [Fact]
    public void FearFaceAndHeartbeatFollowTheLevel()
    {
        var body = Player.GetComponent<Animator>();
        var heart = Player.GetComponent<AudioSource>();
        // The changes add up, so levels 10, 40 and 70 give fear 0, 1 and 2; Triggers[^1] is the
        // latest face trigger.
        var expected = new List<(float change, int fear, string face, string clip)>
        {
            (10, 0, "Ilde_Neutral", "HeartBeating0"), (30, 1, "Ilde_Sad", "HeartBeating1"), (30, 2, "Ilde_Panic", "HeartBeating2"),
        };
        foreach (var (change, fear, face, clip) in expected)
        {
            Change(change);
            Assert.Equal(fear, body.GetInteger("Fear"));
            Assert.Equal(face, Player.FaceAnim.Triggers[^1]);
            Assert.Equal(clip, heart.clip.name);
        }
        // Back at level 0 the heartbeat has no clip.
        Change(-100);
        Assert.Null(heart.clip);
    }

    [Fact]
    public void PanicWalksThePlayerHome()
    {
        // The player is taken outside and further off first, so the walk home after Panic takes
        // time; movement and the collider stay off until the player is inside, within 5 s.
        Walk(1, 0, 0.6f);
        Walk(1, 1, 1f);
        Change(100);
        Assert.Equal("Panic", Player.FaceAnim.Triggers[^1]);
        Assert.False(Player.CanMove);
        Assert.False(Player.GetComponent<CircleCollider2D>().enabled);
        Assert.True(RunUntil(() => !Player.IsOutside, 5));
        Assert.True(Player.CanMove);
        Assert.True(Player.GetComponent<CircleCollider2D>().enabled);
        Assert.Equal(0f, Level);
    }

    [Fact]
    public void MusicFollowsAnxiety()
    {
        var music = Find<AudioManager>().GetComponent<AudioSource>();
        // At level 30 the anxiety loop plays at volume 0.6 and Distorsion reaches 0.285 after 1.1
        // s; back at 0, HappyHouse plays at 0.1 and Distorsion falls to between 0.1 and 0.2 within
        // 0.5 s.
        Change(30);
        Assert.Equal("AnxietyGameLoop", music.clip.name);
        Assert.Equal(0.6f, music.volume, 3);
        Engine.Run(1.1f);
        Assert.Equal(0.285f, Mixer("Distorsion"), 3);
        Change(-30);
        Assert.Equal("HappyHouse", music.clip.name);
        Assert.Equal(0.1f, music.volume);
        Assert.True(music.isPlaying);
        Engine.Run(0.5f);
        Assert.InRange(Mixer("Distorsion"), 0.1f, 0.2f);
    }

    [Fact]
    public void MusicIsLoweredWhileAMiniGameRuns()
    {
        // The launch and game-over events alone move Attenuation to -20 and back to 0, each within
        // 1.1 s; no game is played.
        Find<MiniGameSelector>().MiniGameLaunched.Raise();
        Engine.Run(1.1f);
        Assert.Equal(-20f, Mixer("Attenuation"));
        Find<BreathingGameHolder>().MiniGameOverEvent.Raise();
        Engine.Run(1.1f);
        Assert.Equal(0f, Mixer("Attenuation"));
    }

    [Fact]
    public void StimulusInRangeAddsAnxietyOnEachNewLoop()
    {
        var stimulus = Find<AudioStimuli>().GetComponent<AudioSource>();
        // At (8, 2) the player is inside the 9-unit range: each new start of the loop adds 10,
        // nothing is added while the clip is stopped, and nothing more once the player is at (14,
        // 2).
        Assert.Equal(9f, stimulus.maxDistance);
        Player.transform.position = new Vector3(8, 2);
        Engine.Run(1.1f);
        Assert.Equal(10f, Level);
        Engine.Run(2);
        Assert.False(stimulus.isPlaying);
        Assert.Equal(10f, Level);
        Engine.Run(1.1f);
        Assert.Equal(20f, Level);
        Player.transform.position = new Vector3(14, 2);
        Engine.Run(6);
        Assert.Equal(20f, Level);
    }

    [Fact]
    public void SelectorLaunchesOnlyOutsideAndPicksAgainAfterAGame()
    {
        var launched = Counter(Find<MiniGameSelector>().MiniGameLaunched);
        // A minute inside launches nothing; outside, one launch comes within 60 s, no second while
        // that game runs, and the next only after a game-over event.
        Engine.Run(60);
        Assert.Equal(0, launched());
        Walk(1, 0, 0.6f);
        Assert.True(RunUntil(() => launched() == 1, 60));
        Engine.Run(15);
        Assert.Equal(1, launched());
        Find<BreathingGameHolder>().MiniGameOverEvent.Raise();
        Assert.True(RunUntil(() => launched() == 2, 60));
    }

    [Fact]
    public void BreathingGameOnPEndsAfterThreeBreaths()
    {
        // Holding P for one frame opens the breathing game; P stays held, and the game ends on the
        // third breath, raising game over once.
        var game = Find<BreathingGameHolder>()._game.gameObject;
        var over = Counter(Find<BreathingGameHolder>().MiniGameOverEvent);
        Input.SetKey(KeyCode.P, true);
        Engine.Step();
        Assert.True(game.activeSelf);
        Breathe();
        Breathe();
        Assert.Equal(0, over());
        Breathe();
        Assert.False(game.activeSelf);
        Assert.Equal(1, over());
    }

    [Fact]
    public void HoveringTheCircleCalmsItThenTheBannerShowsAndHides()
    {
        var game = Find<MakeTheCircleGoRound>();
        // The circle starts away from (30, 30), 1 unit from first; the mouse is set onto it each
        // frame until the yay banner shows, and game over is raised only when the banner and
        // holder hide 2.1 s later.
        var over = PlayCircleGame(game);
        Engine.Run(0.5f);
        var circle = game.MainCircle.transform;
        Assert.True(Vector3.Distance(circle.position, new Vector3(30, 30)) > 2);
        Assert.Equal(1f, Vector3.Distance(circle.position, game.first.transform.position), 1);
        Assert.True(RunUntil(() =>
        {
            Input.mousePosition = circle.position;
            return game.yay.activeSelf;
        }, 10));
        Assert.Equal(0, over());
        Engine.Run(2.1f);
        Assert.False(game.yay.activeSelf);
        Assert.False(game.holder.activeSelf);
        Assert.Equal(1, over());
        // With _multiplyingCoefficient forced to 0.01 and the level at 50, the next round starts
        // the circle on (30, 30), and one frame moves it 0.375 away.
        typeof(MakeTheCircleGoRound).GetField("_multiplyingCoefficient", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(game, 0.01f);
        Change(50);
        PlayCircleGame(game);
        Assert.Equal(0f, Vector3.Distance(circle.position, new Vector3(30, 30)), 2);
        Engine.Step();
        Assert.Equal(0.375f, Vector3.Distance(circle.position, new Vector3(30, 30)), 2);
    }

    [Fact]
    public void NpcWandersAndFreezesWhileTouchingThePlayer()
    {
        // While the player stands on it the NPC keeps still with FreezeAll constraints; once the
        // player is at (0, -20) it wanders again.
        var npc = Find<NPCController>();
        var start = npc.transform.position;
        Engine.Run(8);
        Assert.NotEqual(start, npc.transform.position);
        Player.transform.position = npc.transform.position;
        Engine.Step();
        var frozen = npc.transform.position;
        Engine.Run(8);
        Assert.Equal(frozen, npc.transform.position);
        Assert.Equal(RigidbodyConstraints2D.FreezeAll, npc.GetComponent<Rigidbody2D>().constraints);
        Player.transform.position = new Vector3(0, -20);
        Engine.Run(8);
        Assert.NotEqual(frozen, npc.transform.position);
    }

    [Fact]
    public void ProbabilityZones()
    {
        // Add keeps the list ordered by lower bound, the two ranges starting at 0 staying in the
        // order they were added, which gives 20, 5, 80.
        var ranges = new Ranges { RangeSortedList = new List<Range>() };
        ranges.Add(new Range { Lower = 50, Upper = 100, Value = 80 });
        ranges.Add(new Range { Lower = 0, Upper = 60, Value = 20 });
        ranges.Add(new Range { Lower = 0, Upper = 10, Value = 5 });
        Assert.Equal(new float[] { 20, 5, 80 }, ranges.RangeSortedList.ConvertAll(r => r.Value));
        // 55 lies in 0 to 60 and in 50 to 100, so the lowest value is 20 and the highest 80; the
        // 50 to 100 range has a mean of 75.
        Assert.Equal(2, ranges.GetRanges(55).Count);
        Assert.Equal(20f, ranges.GetMinValue(55));
        Assert.Equal(80f, ranges.GetMaxValue(55));
        Assert.Equal(5f, ranges.GetSmallestValue());
        Assert.Equal(80f, ranges.GetGreatestValue());
        Assert.Equal(5f, ranges.GetSmallestValueRange().Value);
        Assert.Equal(75f, ranges.RangeSortedList[2].MeanIntervalle());
        // Assigning the list directly skips the ordering Add keeps; 5 still falls only in 0 to 60.
        ranges.RangeSortedList = new List<Range> { new Range { Lower = 50, Upper = 100 }, new Range { Lower = 0, Upper = 60 } };
        Assert.Single(ranges.GetRanges(5));
    }
}
