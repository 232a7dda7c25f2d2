/*
 * Plays its clip in a loop with a pause of DelayBetweenAudioLoop seconds between plays. Each new
 * play arms a one-shot trigger that raises AnxietyEvent once, but only while player is set.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class AudioStimuli : Stimuli
{
  private AudioSource audioSource;
  public float DelayBetweenAudioLoop; //between each audio loop
  float _timerBetweenAudio;
  bool _requireTrigger;

  protected override void Start()
  {
    base.Start();
    _collider = GetComponent<CircleCollider2D>();
    audioSource = GetComponent<AudioSource>();
    // The hearing range scales with the collider, e.g. radius 2 gives a maxDistance of 6.
    audioSource.maxDistance = ((CircleCollider2D)_collider).radius * 3;
    _timerBetweenAudio = 0;
  }



  public void Update()
  {
    // Loop control runs first, so a play started this frame can fire the trigger in the same
    // frame.
    AudioSourceLoopControl();
    SanityUpdateManagement();
  }

  private void AudioSourceLoopControl()
  {
    // Time counts only while silent, so the delay is measured from the end of each play.
    if (audioSource.isPlaying) return;

    _timerBetweenAudio += Time.deltaTime;
    if (_timerBetweenAudio > DelayBetweenAudioLoop)
    {
      audioSource.Play();
      _requireTrigger = true;
      _timerBetweenAudio = 0;
    }
  }

  private void SanityUpdateManagement()
  {
    if (audioSource.isPlaying && _requireTrigger && player)
    {
      _requireTrigger = false;
      AnxietyEvent.Raise(Anxiety);
    }
  }
}
