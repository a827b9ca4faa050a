/*
 * Bobs the title text and, every WaveInterval seconds, runs a wave transition from a random point
 * to a shifted hue. A click starts a transition from the pointer instead. When that wave ends, the
 * object survives the scene load, stores the new color in GameStartColor for GameLogic to read,
 * and loads GameScene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TitleScreenLogic : MonoBehaviour
{
    public AnimationCurve TitleAnimationCurve;
    public RectTransform TextTransform;

    public WaveGenerator WaveGen;
    public float WaveInterval = 5;

    public Color GameStartColor;

    private float time;
    private float waveTime;
    
    private bool allowInput = true;
    private bool active = true;
    
    void Start ()
    {
        Camera.main.backgroundColor = Helper.RandomColor;
    }
    
    void Update ()
    {
        if (!active)
        {
            return;
        }

        // The curve's input advances by one every 2.5 seconds.
        TextTransform.anchoredPosition = Vector2.up * 0.1f * TitleAnimationCurve.Evaluate(time / 2.5f);

        time += Time.deltaTime;

        if (Input.GetMouseButtonDown(0) && allowInput)
        {
            // Cleared so further clicks and the periodic waves stop once the start transition is
            // under way.
            allowInput = false;
            var randColor = Camera.main.backgroundColor.RandomComplement();

            Vector3 mousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // Same depth as the default Transition center.
            mousePosition.z = -1;
            WaveGen.Transition(randColor, delegate
            {
                // Freezes Update, so the surviving object neither animates nor reacts to input in
                // the game scene.
                active = false;
                DontDestroyOnLoad(gameObject);

                Camera.main.backgroundColor = randColor;
                GameStartColor = randColor;
                Destroy(TextTransform.gameObject);

                SceneManager.LoadScene("GameScene");
            },
            mousePosition);
        }

        if (Input.GetKeyDown (KeyCode.Escape))
        {
            Application.Quit();
        }

        if (waveTime >= WaveInterval && allowInput)
        {
            waveTime = 0;

            var randColor = Camera.main.backgroundColor.RandomComplement();

            WaveGen.Transition(randColor, delegate
                {
                    Camera.main.backgroundColor = randColor;
                },
                new Vector3(UnityEngine.Random.Range(-2f, 2), UnityEngine.Random.Range(-4f, 4), 0));
        }

        waveTime += Time.deltaTime;
    }
}
