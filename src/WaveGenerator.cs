/*
 * Spawns ripple waves at WaveCenter every WaveInterval seconds while Enable is set. It also
 * performs color transitions: one large opaque wave whose end runs a callback. A transition turns
 * Enable off, and ripples stay off until a caller sets it again.
 */
using UnityEngine;

public class WaveGenerator : MonoBehaviour
{
    public Wave WavePrefab;
    public Vector2 WaveCenter;
    public float WaveDuration = 1;
    public float WaveScale = 0.5f;
    public float WaveInterval = 1;
    public bool Enable;
    public Color WaveColor;

    private float intervalTime;

    void Start ()
    {
    }
    
    public void ResetInterval()
    {
        // Forces the next enabled Update to spawn a ripple immediately.
        intervalTime = float.MaxValue;
    }

    void Update()
    {
        if (Enable)
        {
            // The timer advances only while enabled; setting WaveInterval from distance changes
            // the spacing live.
            if (intervalTime >= WaveInterval)
            {
                intervalTime = 0;

                var wave = Instantiate<Wave>(WavePrefab);
                wave.MaxScale = WaveScale;
                wave.Duration = WaveDuration;
                wave.transform.parent = transform;
                // The two-argument constructor leaves z at 0.
                wave.transform.position = new Vector3(WaveCenter.x, WaveCenter.y);
                wave.Color = WaveColor;
            }

            intervalTime += Time.deltaTime;
        }
	}

    public void Transition (Color color, System.Action callback)
    {
        // Without a center the wave starts at the origin with z -1.
        Transition(color, callback, new Vector3(0, 0, -1));
    }

    public void Transition (Color color, System.Action callback, Vector3 center)
    {
        Enable = false;

        var wave = Instantiate<Wave>(WavePrefab);
        // Grows to 2 rather than the ripple's WaveScale. NoAlphaLoss keeps it opaque, so its color
        // stays until the callback changes the background.
        wave.MaxScale = 2;
        wave.Duration = WaveDuration;
        wave.transform.parent = transform;
        wave.transform.position = center;
        wave.NoAlphaLoss = true;
        wave.callbackOnDestroy = callback;
        wave.Color = color;
    }
}
