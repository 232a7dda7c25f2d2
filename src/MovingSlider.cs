/*
 * Moves a UI slider up or down each frame at separate speeds. It raises a GameEvent once when the
 * slider reaches its maximum and once when it reaches its minimum. At default speeds a full rise
 * takes 2.5 s and a full fall takes 5 s.
 */
using UnityEngine;
using UnityEngine.UI;


[RequireComponent(typeof(Slider))]
public class MovingSlider : MonoBehaviour
{
  [SerializeField] private float _speedUp = .4f;
  [SerializeField] private float _speedDown = .2f;
  private Slider _linkedSlider;
  public Slider LinkedSlider
  {
    get { return _linkedSlider; }
    set { _linkedSlider = value; }
  }

  public float normalizedValue
  {
    get { return _linkedSlider.normalizedValue; }
    private set { _linkedSlider.normalizedValue = value; }
  }


  private bool _goesUp;
  public bool GoesUp
  {
    get { return _goesUp; }
    set { _goesUp = value; }
  }
  public float SpeedDown
  {
    get { return _speedDown; }
    set { _speedDown = value; }
  }
  public float SpeedUp
  {
    get { return _speedUp; }
    set { _speedUp = value; }
  }
  [SerializeField] GameEvent _valueMinReached;
  [SerializeField] GameEvent _valueMaxReached;
  private bool _eventFired;


  void Start()
  {
    LinkedSlider = GetComponent<Slider>();
  }
  // Update is called once per frame
  public void Update()
  {
    // _eventFired blocks repeat events while the slider rests at an end. It is cleared only after
    // the value actually moves again.
    if (!_eventFired && normalizedValue == 1)
    {
      _eventFired = true;
      _valueMaxReached?.Raise();
      // Returning here skips the movement step, so the slider stays put for the frame in which the
      // event fires.
      return;
    }
    if (!_eventFired && normalizedValue == 0)
    {
      _eventFired = true;
      _valueMinReached?.Raise();
      return;
    }

    float oldValue = normalizedValue;
    // The Slider clamps normalizedValue to 0..1, so pushing past an end leaves the value
    // unchanged. That keeps _eventFired set until the direction changes.
    normalizedValue = normalizedValue + (GoesUp ? _speedUp * Time.deltaTime : -_speedDown * Time.deltaTime);
    if (oldValue != normalizedValue)
    {
      _eventFired = false;
    }



  }
}
