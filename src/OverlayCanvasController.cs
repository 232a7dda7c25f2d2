/*
 * Full-screen black overlay shared through the static Instance: BlackFade fades to black, holds,
 * and fades back, while CutToBlack turns black at once, holds, and fades back. InBlackness is true
 * only during the hold, and the Image is deactivated while hidden.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class OverlayCanvasController : MonoBehaviour
{
    public static OverlayCanvasController Instance;

    public Image Black;

    public bool InBlackness;

    void Awake()
    {
        // The first instance becomes Instance; any later one destroys its own GameObject.
        if(Instance == null)
        {
            Instance = this;
        }
        else if(Instance != null)
        {
            Destroy(gameObject);
        }

        DontDestroyOnLoad(this);
    }

    private void Start()
    {
        Black.gameObject.SetActive(false);
    }

    public IEnumerator BlackFade(float fadeoutSpeed,float blacknessDuration,float fadeinSpeed)
    {
        Black.gameObject.SetActive(true);
        float alpha = Black.color.a;
        // fadeoutSpeed works as a duration: t rises by deltaTime / fadeoutSpeed each step, so 0.5
        // s with 0.02 s steps takes 25 steps from the current alpha toward opaque.
        for (float t = 0.0f; t < 1.0f; t += Time.deltaTime / fadeoutSpeed)
        {
            Black.color = new Color(Black.color.r, Black.color.g, Black.color.b, Mathf.Lerp(alpha, 1f, t));
            yield return new WaitForFixedUpdate();
        }

        InBlackness = true;
        // WaitForSeconds follows scaled time, so a zero timeScale holds the black indefinitely.
        yield return new WaitForSeconds(blacknessDuration);
        InBlackness = false;

        alpha = Black.color.a;
        for (float t = 0.0f; t < 1.0f; t += Time.deltaTime / fadeinSpeed)
        {
            Black.color = new Color(Black.color.r, Black.color.g, Black.color.b, Mathf.Lerp(alpha, 0f, t));
            yield return new WaitForFixedUpdate();
        }

        Black.gameObject.SetActive(false);
    }

    public IEnumerator CutToBlack(float blacknessDuration, float fadeinSpeed)
    {
        Black.gameObject.SetActive(true);
        Black.color = new Color(Black.color.r, Black.color.g, Black.color.b, 1f);
        InBlackness = true;
        yield return new WaitForSeconds(blacknessDuration);
        InBlackness = false;

        float alpha = Black.color.a;
        for (float t = 0.0f; t < 1.0f; t += Time.deltaTime / fadeinSpeed)
        {
            Black.color = new Color(Black.color.r, Black.color.g, Black.color.b, Mathf.Lerp(alpha, 0f, t));
            yield return new WaitForFixedUpdate();
        }

        Black.gameObject.SetActive(false);
    }


}
