/*
 * Supplies random fully saturated colors for the title screen's waves.
 */
using UnityEngine;

static class Helper
{
    public static Color RandomComplement (this Color c)
    {
        float h, s, v;
        Color.RGBToHSV(c, out h, out s, out v);
        // Hue moves 0.25 to 0.75 of a turn; 0.8 plus 0.5 gives 1.3, wrapped to 0.3.
        h += 0.5f + UnityEngine.Random.Range(-0.25f, 0.25f);
        if (h > 1.0f)
        {
            h -= 1.0f;
        }

        return Color.HSVToRGB(h, 1, 1);
    }

    public static Color RandomColor
    {
        get
        {
            return Color.HSVToRGB(UnityEngine.Random.Range(0.0f, 1.0f), 1, 1);
        }
    } 
}
