/*
 * Drives the background music and two exposed mixer parameters from game events. OnAnxietyUpdated
 * chooses between the anxiety loop and the calm clip, sets the volume, and eases distortion toward
 * a level scaled from anxiety. The minigame handlers ease attenuation down and back. All easing
 * goes through the LerpMixerValue coroutine, which starts from the parameter's current mixer
 * value.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class AudioManager : MonoBehaviour
{
  public float MaxDistortionValue = 0.95f;
  public AudioClip HappyHouseClip;
  public AudioClip AnxietyGameLoop;
  public UnityEngine.Audio.AudioMixer AudioMixer;
  private const string DISTORSION = "Distorsion";
  private const string ATTENUATION = "Attenuation";
  public float MinDistortionValue = 0;
  private float distortionValueTarget;
  public float MinigameAttenuation = -20;
  public float NormalAttenuation = 0;
  public float LerpDuration = 1;
  private float _time;


  private AudioSource _audioSource;

  void Start()
  {
    _audioSource = GetComponent<AudioSource>();
  }

  public void OnAnxietyUpdated(float value)
  {
    // Example: a value at half of MentalHealth.MaxValue, with the defaults 0 and 0.95, gives
    // 0.475. MinDistortionValue narrows the span but is not added as an offset.
    distortionValueTarget = (value / MentalHealth.MaxValue) * (MaxDistortionValue - MinDistortionValue);
    if (value != 0)
    {
      // The clip is swapped only when it differs, so repeated anxiety updates do not restart the
      // loop.
      if (_audioSource.clip != AnxietyGameLoop)
      {
        _audioSource.Stop();
        _audioSource.clip = AnxietyGameLoop;
        _audioSource.Play();
      }

      // The ratio is doubled, so full volume is reached at half of MaxValue.
      _audioSource.volume = Mathf.Clamp01((value / MentalHealth.MaxValue) * 2);
    }
    else
    {
      _audioSource.Stop();
      _audioSource.clip = HappyHouseClip;
      _audioSource.volume = 0.1f;
      _audioSource.Play();
    }

    StartCoroutine(LerpMixerValue(AudioMixer, DISTORSION, distortionValueTarget));
  }
  System.Collections.IEnumerator LerpMixerValue(UnityEngine.Audio.AudioMixer mixer, string valueName, float target)
  {
    _time = 0f;
    mixer.GetFloat(valueName, out float initialValue);
    while (_time < LerpDuration)
    {
      _time += Time.deltaTime;
      // Mathf.Lerp clamps its factor to 1, so the last step still lands exactly on target even
      // when _time overshoots LerpDuration.
      AudioMixer.SetFloat(valueName, Mathf.Lerp(initialValue, target, _time / LerpDuration));
      yield return null;
    }
  }
  public void OnMiniGameLaunched()
  {
    Debug.Log("am here");
    StartCoroutine(LerpMixerValue(AudioMixer, ATTENUATION, MinigameAttenuation));
  }
  public void OnMiniGameEnded()
  {
    Debug.Log("am there");
    StartCoroutine(LerpMixerValue(AudioMixer, ATTENUATION, NormalAttenuation));
  }

}
