/*
 * Grows a sprite from zero to MaxScale over Duration seconds while fading toward transparent, or
 * staying opaque when NoAlphaLoss is set. At the end it runs callbackOnDestroy and destroys
 * itself. Creators set the fields right after Instantiate, and Start reads them later.
 */
using UnityEngine;

public class Wave : MonoBehaviour
{
    public float Duration = 1;
    public float MaxScale = 1;

    private float time;

    private SpriteRenderer spriteRenderer;
    public Color Color = Color.white;
    public bool NoAlphaLoss;
    private Color alphalessColor;

    public System.Action callbackOnDestroy;

    void Start ()
    {
        if (!NoAlphaLoss)
        {
            // Same RGB at zero alpha, so the Lerp fades only opacity.
            alphalessColor = new Color(Color.r, Color.g, Color.b, 0);
        }
        else
        {
            alphalessColor = Color;
        }

        spriteRenderer = GetComponent<SpriteRenderer>();

        spriteRenderer.color = Color;
        transform.localScale = new Vector3(0, 0, 1);
    }
    
    void Update()
    {
        time += Time.deltaTime;
        // With MaxScale 2, half the duration gives scale 1; the last frame can slightly overshoot
        // MaxScale.
        transform.localScale = new Vector3(MaxScale * (time / Duration), MaxScale * (time / Duration), 1);
        spriteRenderer.color = Color.Lerp(Color, alphalessColor, time / Duration);

        if (time >= Duration)
        {
            if (callbackOnDestroy != null)
            {
                callbackOnDestroy();
            }

            Destroy(gameObject);
        }
    }
}
