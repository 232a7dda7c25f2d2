/*
 * Periodically rolls for a minigame: StartPicking waits until the player can move and is outside,
 * then every GamePickingFrequencyInSeconds rolls against a chance based on mental health, and on
 * success raises MiniGameLaunched and runs a random MiniGame's Play on this component.
 * OnMiniGameOver stops everything running here and restarts picking.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MiniGameSelector : MonoBehaviour
{
    public float GamePickingFrequencyInSeconds = 5f;

    public MentalHealth MentalHealthLevel;

    public List<MiniGame> MiniGames;

    private float _elapsedTime;

    public Ranges ProbabilityRanges;

    public PlayerController player;

    public GameEvent MiniGameLaunched;

    public IEnumerator StartPicking()
    {
        bool picking = true;
        while (!player.CanMove || !player.IsOutside)
        {
            yield return null;
        }
        while (picking)
        {
            _elapsedTime += Time.deltaTime;
            if (_elapsedTime > GamePickingFrequencyInSeconds)
            {
                _elapsedTime = 0;
                if (IsGameHappening())
                {
                    picking = false;
                    Debug.Log("launching miniGame");
                    MiniGameLaunched.Raise();

                    StartCoroutine(this.PickGame().Play());
                }
                else
                {
                    Debug.Log("better luck next time");
                }
            }

            yield return new WaitForFixedUpdate();
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(StartPicking());
        
        
    }

    private MiniGame PickGame()
    {
        // The int overload of Random.Range excludes the upper bound, so the index stays within
        // 0..Count-1; an empty list fails here.
        return MiniGames[Random.Range(0, MiniGames.Count)];
    }

    private bool IsGameHappening()
    {
        // Random.value × 100 lies in 0–100, so a returned 30 launches a game on about 30% of
        // rolls, and 100 or more always launches.
        return Random.value * 100 <= ProbabilityRanges.GetMaxValue(MentalHealthLevel.GetValue());
    }

    public void OnMiniGameOver()
    {
        
        StopAllCoroutines();
        StartCoroutine(StartPicking());
    }
}
