using UnityEngine;

/// <summary>
/// Holds the anxiety level on 0 to 100, takes changes to it and tells who listens.
/// </summary>
public class MentalHealth : MonoBehaviour
{
    public const float MaxValue = 100f;

    public GameEvents.FloatGameEvent MentalHealthUpdated;

    public GameEvent MentalHealthMaxed;

    private float _value;

    public float GetValue()
    {
        return _value;
    }

    /// <summary>
    /// Adds the change, keeps the level on 0 to 100 and raises the new level; arriving at 100 also
    /// raises MentalHealthMaxed, once until the level drops again.
    /// </summary>
    public void OnMentalHealthChange(float change)
    {
        float oldValue = _value;
        _value = Mathf.Clamp(_value + change, 0, MaxValue);
        MentalHealthUpdated.Raise(_value);
        if (_value == MaxValue && oldValue < MaxValue)
        {
            MentalHealthMaxed.Raise();
        }
    }
}
