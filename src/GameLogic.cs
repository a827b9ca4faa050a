/*
 * Runs a round-based hunt for a hidden point, picking a random tone and a random target point each
 * round. While the mouse button is held, the offset from the pointer to the target sets pitch,
 * stereo pan, wave spacing and vibration spacing. Getting within TargetDistanceThreshold ends the
 * round: input stops, the tone replays unmodulated, and a wave transition to a shifted hue calls
 * SetupGame to start the next round. A TitleScreenLogic carried over from the title scene supplies
 * the first color and is then destroyed.
 */
using System;
using UnityEngine;

public class GameLogic : MonoBehaviour
{
    public ToneGenerator ToneGen;
    public WaveGenerator WaveGen;
    public Vibrator Vibrator;

    private Tone targetTone;
    private Vector3 targetLocation;

    private Color backgroundColor;

    private bool acceptInput = false;

    public float TargetDistanceThreshold = 0.1f;

    void Start ()
    {
        backgroundColor = Color.HSVToRGB(UnityEngine.Random.Range(0.0f, 1.0f), 1, 1);

        var titleScreenLogic = FindObjectOfType<TitleScreenLogic> ();
        if (titleScreenLogic != null)
        {
            backgroundColor = titleScreenLogic.GameStartColor;
            Destroy(titleScreenLogic.gameObject);
        }

        SetupGame();
    }

    private void SetupGame ()
    {
        // Integer Range excludes its maximum, so octave is 2 or 3 and note is 0 to 11, a valid
        // index into Tone's table.
        targetTone = new Tone(UnityEngine.Random.Range(2, 4), UnityEngine.Random.Range(0, 12));
        // Also integer ranges: x is -2 to 1 and y is -4 to 3, whole world units.
        targetLocation = new Vector2(UnityEngine.Random.Range(-2, 2), UnityEngine.Random.Range(-4, 4));

        Camera.main.backgroundColor = backgroundColor;
        WaveGen.WaveColor = backgroundColor;

        // Input is switched off on a hit and comes back only here, once the transition callback
        // runs.
        acceptInput = true;

        ToneGen.SetNewClip();
    }

    void Update ()
    {
        if (Input.GetMouseButton (0) && acceptInput)
        {
            WaveGen.Enable = true;
            ToneGen.Enable = true;
            Vibrator.Enable = true;

            // On the press frame both intervals are forced past their thresholds, so a wave and a
            // pulse fire at once.
            if (Input.GetMouseButtonDown(0))
            {
                WaveGen.ResetInterval();
                Vibrator.ResetInterval();
            }

            var mousePosition = Camera.main.ScreenToWorldPoint (Input.mousePosition);
            var vector = targetLocation - mousePosition;

            // The vector runs from pointer to target; a target 3 units above gives 1 - 3/32 =
            // 0.906, a lower pitch.
            float modulateFactor = 1 - (vector.y / 32);

            ToneGen.PlayTone(targetTone, modulateFactor, vector.x / -4);

            WaveGen.WaveCenter = mousePosition;

            // Depth is dropped so only screen-plane offset counts; an offset of (3, 4) gives
            // distance 5 and one wave and pulse per second.
            vector.z = 0;
            float distance = vector.magnitude;
            WaveGen.WaveInterval = distance / 5;
            Vibrator.VibrateInterval = distance / 5;

            Debug.Log(distance);

            if (distance < TargetDistanceThreshold)
            {
                acceptInput = false;

                Vibrator.Enable = false;

                ToneGen.PlayTone(targetTone);

                float h, s, v;
                Color.RGBToHSV(backgroundColor, out h, out s, out v);
                h += 0.5f + UnityEngine.Random.Range(-0.25f, 0.25f);
                if (h > 1.0f)
                {
                    h -= 1.0f;
                }

                backgroundColor = Color.HSVToRGB(h, 1, 1);

                WaveGen.Transition(backgroundColor, SetupGame);
            }
        }
        else if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }
}
