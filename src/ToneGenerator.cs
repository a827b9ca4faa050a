/*
 * Plays a looping clip through the required AudioSource, retuned by setting pitch to the tone's
 * frequency divided by BaseFrequency. Enable starts or stops playback each frame. Volume follows
 * PlayingCurve, timed from the last PlayTone call.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class ToneGenerator : MonoBehaviour
{
    public AudioClip[] AudioClips;

    public float BaseFrequency = 440;
    public float PlayingDuration = 1;
    public bool Enable = false;

    public AnimationCurve PlayingCurve;

    private AudioSource audioSource;

    private float time;
    
    void Awake()
    {
        audioSource = GetComponent<AudioSource>();
        audioSource.loop = true;
    }

    void Update()
    {
        if (!Enable)
        {
            if (audioSource.isPlaying)
            {
                audioSource.Stop();
            }
        }
        else
        {
            if (!audioSource.isPlaying)
            {
                audioSource.Play();
            }
        }

        // Only PlayTone resets time, so each call restarts the volume envelope.
        audioSource.volume = PlayingCurve.Evaluate(time);

        time += Time.deltaTime;
    }

    public void SetNewClip()
    {
        // Any clip can be picked; an empty array makes the index throw.
        audioSource.clip = AudioClips[UnityEngine.Random.Range(0, AudioClips.Length)];
        audioSource.Stop();
    }
    public void PlayTone(Tone tone)
    {
        // Modulation 1 keeps the exact frequency, and pan 0.5 leans halfway right.
        PlayTone(tone, 1, 0.5f);
    }

    public void PlayTone(Tone tone, float modulate, float pan)
    {
        // A 220 Hz tone with base 440 and modulation 1 gives pitch 0.5, one octave down.
        audioSource.pitch = tone.Frequency / BaseFrequency * modulate;
        audioSource.panStereo = pan;

        time = 0;
    }
}
