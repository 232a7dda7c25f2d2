using UnityEngine;

/// <summary>
/// Breathing minigame: holding Space raises the slider (breathe in), releasing lowers it. A breath
/// counts when the slider is back at the bottom after reaching the top.
/// </summary>
[RequireComponent(typeof(MovingSlider))]
public class SliderTimingGame : MonoBehaviour
{
    private const float PointsPerBreath = 25f;

    private MovingSlider _movingSlider;

    private GameEvent _gameOverEvent;

    private int _breathsLeft;

    private bool _reachedTop;

    void Awake()
    {
        _movingSlider = GetComponent<MovingSlider>();
    }

    /// <summary>
    /// One breath per PointsPerBreath of the mental value, at least one.
    /// </summary>
    public void Init(float mentalValue, GameEvent gameOverEvent)
    {
        _breathsLeft = Mathf.Max(1, (int)(mentalValue / PointsPerBreath));
        _gameOverEvent = gameOverEvent;
        _reachedTop = false;
    }

    void Update()
    {
        _movingSlider.GoesUp = Input.GetKey(KeyCode.Space);
    }

    public void OnMaxReached()
    {
        _reachedTop = true;
    }

    public void OnMinReached()
    {
        if (!_reachedTop)
        {
            return;
        }
        _reachedTop = false;
        _breathsLeft--;
        Debug.Log("breaths left: " + _breathsLeft);
        if (_breathsLeft <= 0)
        {
            gameObject.SetActive(false);
            _gameOverEvent.Raise();
        }
    }
}
