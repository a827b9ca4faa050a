/*
 * Represents a note as an octave and a semitone index. A static table for octave 3 is built
 * outward from 440 at index 9, and other octaves scale it by powers of two.
 */
using UnityEngine;

public struct Tone
{
    public static readonly float[] Octave3Frequencies;

    /// <summary>
    /// Close to the twelfth root of two, the ratio between adjacent semitones.
    /// </summary>
    private const float HALF_STEP_FACTOR = 1.0595f;

    static Tone()
    {
        Octave3Frequencies = new float[12];
        Octave3Frequencies[9] = 440;

        for (int i = 10; i < 12; i++)
        {
            Octave3Frequencies[i] = Octave3Frequencies[i - 1] * HALF_STEP_FACTOR;
        }

        for (int i = 8; i >= 0; i--)
        {
            // Filled downward from index 9; index 8 becomes 440 / 1.0595 ≈ 415.3.
            Octave3Frequencies[i] = Octave3Frequencies[i + 1] / HALF_STEP_FACTOR;
        }
    }

    public int Octave;
    public int Note;

    public Tone(int octave, int note)
    {
        Octave = octave;
        Note = note;
    }

    public float Frequency
    {
        get
        {
            // Octave 2 gives delta -1 and factor 0.5, so note 9 yields 220. Note must be 0 to 11.
            int octaveDelta = Octave - 3;
            float factor = 1;
            if (octaveDelta > 0)
            {
                factor = Mathf.Pow(2, octaveDelta);
            }
            else if (octaveDelta < 0)
            {
                factor = 1 / Mathf.Pow(2, -octaveDelta);
            }

            return Octave3Frequencies[Note] * factor;
        }
    }
}
