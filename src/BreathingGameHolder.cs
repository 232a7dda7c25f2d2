/*
 * Runs the breathing minigame by activating the SliderTimingGame and initialising it with the
 * cached mental health value and the game-over event.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class BreathingGameHolder : MiniGame
{
  private float _currentMentalValue;
  public MentalHealth MentalHealth;
  public SliderTimingGame _game;
  void Start()
  {
    // Seeds the cache; later changes arrive through OnMentalValueUpdated.
    _currentMentalValue = MentalHealth.GetValue();
  }

  public void OnMentalValueUpdated(float newValue)
  {
    Debug.Log(newValue);
    _currentMentalValue = newValue;
  }

  public override IEnumerator Play()
  {
    _game.gameObject.SetActive(true);
    _game.Init(_currentMentalValue, MiniGameOverEvent);
    yield return null;
  }

  public void StartBreathingGame(float customValueForTest)
  {
    _game.gameObject.SetActive(true);
    _game.Init(customValueForTest, MiniGameOverEvent);
  }

  public void Update()
  {
    // The P key starts the game with a fixed value of 80, bypassing the cache.
    if (Input.GetKeyDown(KeyCode.P))
    {
      StartBreathingGame(80);
    }
  }
}
