/*
 * Circle-following minigame run as a coroutine: Play shows the holder, then each physics step
 * advances three markers along Curve by speed, slowing only while HoverCircle reports the cursor
 * inside the main circle. It ends when speed falls to the threshold or the time limit passes, then
 * shows yay for two real-time seconds, raises MiniGameOverEvent and hides the holder.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MakeTheCircleGoRound : MiniGame
{
    public GameEvents.FloatGameEvent UpdateMentalHealthEvent;

    public BezierCurve Curve;

    public MentalHealth MentalHealth;

    public HoverCircle MainCircle;

    public float speedThreshold = 0.05f;

    public float Penalty = -2f;

    public float SpeedDelta = 0.0025f;

    public float InitialSpeed = 0.25f;
    public float TimeAllowedToFinish = 20f;
    public float Delta = 1f;

    private float progress;

    private float speed;

    private float _totalTimeInGame;

    public bool CursorInCircle;

    public GameObject first;

    public GameObject second;

    public GameObject holder;

    public GameObject yay;

    [SerializeField]
    private float _multiplyingCoefficient;

    // Start is called before the first frame update
    void Start()
    {
        
        
        MainCircle.transform.position = this.Curve.GetPointAt(progress);
    }

    public override IEnumerator Play()
    {
        // Higher mental health makes the circle faster: with InitialSpeed 0.25, a value of 50 and
        // a coefficient of 0.01, speed is 0.25 × 1.5 = 0.375 per step.
        speed = InitialSpeed * (1f + MentalHealth.GetValue() * _multiplyingCoefficient);
        holder.SetActive(true);
        bool gameOver = false;
        MainCircle.SetGameScript(this);
        _totalTimeInGame = 0f;
        progress = 0f;
        while (!gameOver)
        {
            if (_totalTimeInGame > TimeAllowedToFinish)
            {
                Debug.Log("boooooo you suck");
                gameOver = true;
                yield return null;
            }
            else
            {
                if (CursorInCircle)
                {
                    // With the defaults the stop point is 0.05 × 0.25 = 0.0125 and each step
                    // inside removes 0.000625, so starting from 0.25 it takes 380 steps in the
                    // circle.
                    if (speed > speedThreshold * InitialSpeed)
                    {
                        speed -= SpeedDelta * InitialSpeed;
                    }
                    else
                    {
                        Debug.Log("c'est bon t'es calmé ??");
                        gameOver = true;
                        
                    }
                }
                
                // first and second lead the main circle by Delta and 2 × Delta along the curve,
                // showing where it goes next.
                first.transform.position = this.Curve.GetPointAtDistance(progress + Delta);
                second.transform.position = this.Curve.GetPointAtDistance(progress + 2 * Delta);
                MainCircle.transform.position = this.Curve.GetPointAtDistance(progress);
                progress += speed;
                _totalTimeInGame += Time.deltaTime;
                yield return new WaitForFixedUpdate();
            }
        }
        yay.SetActive(true);
        yield return new WaitForSecondsRealtime(2);
        
        yay.SetActive(false);
        MiniGameOverEvent.Raise();
        
        holder.SetActive(false);
    }
}
