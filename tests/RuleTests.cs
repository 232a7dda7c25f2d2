/*
 * Checks the edges of the game's rules: where a range starts and stops, how many breaths a level
 * asks for, how the circle game ends without hover, when the moving slider and event listeners
 * fire, and how distance along a Bezier curve is measured. Like JobTests, each fact runs on a
 * fresh MainScene and counts time in 0.02 s frames.
 */
using System.Collections.Generic;
using System.Reflection;
using GameEvents;
using UnityEngine;
using Xunit;

public class RuleTests : GameTest
{
    [Fact]
    public void RangesHoldTheirLowerBoundButNotTheUpperAndEmptyGivesNoValue()
    {
        var ranges = new Ranges { RangeSortedList = new List<Range>() };
        // With no ranges, the minimum search gives infinity and the maximum gives 0.
        Assert.Equal(Mathf.Infinity, ranges.GetMinValue(5));
        Assert.Equal(0f, ranges.GetMaxValue(5));
        ranges.Add(new Range { Lower = 0, Upper = 33, Value = 20 });
        ranges.Add(new Range { Lower = 33, Upper = 66, Value = 50 });
        // Lower bounds are inclusive and upper bounds exclusive: 32.9 is in the first range, 33
        // only in the second, and 66 in none, which gives 0.
        Assert.Equal(20f, ranges.GetMaxValue(32.9f));
        Assert.Equal(50f, ranges.GetMaxValue(33));
        Assert.Equal(0f, ranges.GetMaxValue(66));
    }

    [Fact]
    public void BreathingGameFromTheSelectorTakesOneBreathPer25PointsOfTheLatestLevel()
    {
        var holder = Find<BreathingGameHolder>();
        var over = Counter(holder.MiniGameOverEvent);
        // At level 55 the game asks for two breaths, since 55 / 25 is 2.2; game over comes on the
        // second breath, not the first.
        Change(55);
        Find<MiniGameSelector>().StartCoroutine(holder.Play());
        Breathe();
        Assert.Equal(0, over());
        Breathe();
        Assert.Equal(1, over());
        Assert.False(holder._game.gameObject.activeSelf);
    }

    [Fact]
    public void CircleGameRunsOutOfTimeWithoutHoverAndStillEnds()
    {
        var game = Find<MakeTheCircleGoRound>();
        var over = PlayCircleGame(game);
        // Without hover the banner is still hidden at 19.5 s and shown by 20.5 s; game over
        // follows when it hides.
        Engine.Run(19.5f);
        Assert.False(game.yay.activeSelf);
        Engine.Run(1);
        Assert.True(game.yay.activeSelf);
        Engine.Run(2.1f);
        Assert.Equal(1, over());
        Assert.False(game.holder.activeSelf);
    }

    [Fact]
    public void MovingSliderRaisesOncePerArrivalAtTheTop()
    {
        var slider = new GameObject("Slider").AddComponent<MovingSlider>();
        var top = ScriptableObject.CreateInstance<GameEvent>();
        // The private event is swapped for a fresh one so the count sees only this slider. Rising
        // for 5 s raises once even though it stays at the top; falling for 1 s and rising again
        // raises a second time.
        typeof(MovingSlider).GetField("_valueMaxReached", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(slider, top);
        var reached = Counter(top);
        slider.GoesUp = true;
        Engine.Run(5);
        Assert.Equal(1, reached());
        slider.GoesUp = false;
        Engine.Run(1);
        slider.GoesUp = true;
        Engine.Run(2);
        Assert.Equal(2, reached());
    }

    [Fact]
    public void ListenersRespondOnlyWhileEnabled()
    {
        var gameEvent = ScriptableObject.CreateInstance<GameEvent>();
        var count = Counter(gameEvent);
        var listener = GameObject.Find("Counter").GetComponent<GameEventListener>();
        // The disabled listener misses the first raise, so only the second is counted.
        listener.enabled = false;
        gameEvent.Raise();
        listener.enabled = true;
        gameEvent.Raise();
        Assert.Equal(1, count());
        var mind = Find<MentalHealth>().GetComponent<FloatGameEventListener>().gameObject;
        // With the MentalHealth object inactive the 50 is lost, so after reactivation only the 20
        // is applied.
        mind.SetActive(false);
        Change(50);
        mind.SetActive(true);
        Change(20);
        Assert.Equal(20f, Level);
    }

    [Fact]
    public void BezierDistanceFollowsTheArcAndGoesRound()
    {
        var curve = new GameObject("Curve").AddComponent<BezierCurve>();
        // The control points bunch near the start, so curve parameter and distance differ; the
        // curve runs 3 units along x, so distance 1 gives x 1, 4 wraps round to 1, and -1 counts
        // back from the end to 2.
        curve.Points = new[] { new Vector3(0, 0), new Vector3(0.1f, 0), new Vector3(0.2f, 0), new Vector3(3, 0) };
        Assert.Equal(1f, curve.GetPointAtDistance(1).x, 1);
        Assert.Equal(1f, curve.GetPointAtDistance(4).x, 1);
        Assert.Equal(2f, curve.GetPointAtDistance(-1).x, 1);
    }
}
