/*
 * xUnit tests that drive the game through Program's typed commands and the stub engine, then read
 * the live objects, the camera, the audio source and the console output. Each scene test starts
 * with Program.Boot, which resets the platform, the quit flag and the time step. At the end of its
 * first frame, Boot drops every object not kept on load and builds the title scene, so objects
 * left by an earlier test are gone. StartGame taps the title and waits for the game scene.
 * LocateTarget then reads the target's whole-unit position back from pan and pitch, and HoldBelow
 * and the wave and vibration tests rely on that position.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class GameTests
{
    /// <summary>
    /// Pitch ratios to A440 of the 24 tones in octaves 2 and 3: index 0 is Tone(2, 0), and index 21
    /// is Tone(3, 9), 440 Hz, ratio 1; later asserts accept a pitch only if it matches one of
    /// these.
    /// </summary>
    private static readonly float[] TonePitches = Enumerable.Range(0, 24).Select(index => new Tone(2 + index / 12, index % 12).Frequency / 440).ToArray();

    [Fact]
    public void ToneFrequenciesStandOnA440ByHalfSteps()
    {
        // Each octave doubles the frequency, and each half step multiplies it by the twelfth root
        // of 2, about 1.05946, which rounds to 1.0595 at four decimals.
        Assert.Equal(440f, new Tone(3, 9).Frequency);
        for (int note = 0; note < 12; note++)
        {
            Assert.Equal(new Tone(3, note).Frequency * 2, new Tone(4, note).Frequency, 2);
            Assert.Equal(new Tone(3, note).Frequency / 2, new Tone(2, note).Frequency, 2);
            if (note > 0)
            {
                Assert.Equal(1.0595f, new Tone(3, note).Frequency / new Tone(3, note - 1).Frequency, 4);
            }
        }
    }

    [Theory]
    [InlineData(false, 0.5f)]
    [InlineData(true, 1f)]
    public void WaveGrowsFadesUnlessToldAndCallsBackOnce(bool noAlphaLoss, float alphaHalfway)
    {
        Program.Boot();
        var wave = new GameObject().AddComponent<Wave>();
        var sprite = wave.gameObject.AddComponent<SpriteRenderer>();
        wave.MaxScale = 2;
        wave.NoAlphaLoss = noAlphaLoss;
        int calls = 0;
        wave.callbackOnDestroy = () => calls++;

        // The wave is made after Boot's frame, so its Awake and Start run in the first of these 30
        // frames; by the end, its scale must read 1, half of MaxScale 2, and its alpha 0.5, or 1
        // with NoAlphaLoss.
        Program.Play("wait 0.5");
        Assert.Equal(1, wave.transform.localScale.x, 3);
        Assert.Equal(alphaHalfway, sprite.color.a, 3);
        Assert.Equal(0, calls);

        // 36 more frames, 66 in all: the wave must have called back exactly once and be gone from
        // the live objects.
        Program.Play("wait 0.6");
        Assert.Equal(1, calls);
        Assert.DoesNotContain(wave, Object.FindObjectsOfType<Wave>());
    }

    [Fact]
    public void RandomComplementTurnsTheHueAtFullSaturationAndValue()
    {
        // The colours are random, so 200 draws give the saturation, value and hue rules many cases
        // to fail on.
        for (int i = 0; i < 200; i++)
        {
            var color = Helper.RandomColor;
            var complement = color.RandomComplement();
            Color.RGBToHSV(complement, out _, out float saturation, out float value);
            Assert.Equal(1, saturation, 4);
            Assert.Equal(1, value, 4);
            AssertComplement(color, complement);
        }
    }

    [Fact]
    public void TitleTextBobsAndIdleWavesTurnTheBackgroundToAComplement()
    {
        Program.Boot();
        var text = Object.FindObjectOfType<RectTransform>();
        Program.Play("wait 0.5");
        float offset = text.anchoredPosition.y;
        Program.Play("wait 0.5");
        Assert.NotEqual(offset, text.anchoredPosition.y);

        var background = Camera.main.backgroundColor;
        // 5.1 seconds in, exactly one idle wave must be live, coloured as a complement of the
        // background it started from; 1.1 seconds later the background must have taken that
        // colour.
        Program.Play("wait 4.1");
        var wave = Assert.Single(Object.FindObjectsOfType<Wave>());
        AssertComplement(background, wave.Color);
        Program.Play("wait 1.1");
        Assert.Equal(wave.Color, Camera.main.backgroundColor);
    }

    [Fact]
    public void TapOnTheTitleSweepsItsColourIntoTheGame()
    {
        Program.Boot();
        // The stub camera maps pixel 366, 576 to world 1, 1, since (366 − 270) / 96 = 1 and (576 −
        // 480) / 96 = 1; the asserted z is −1, not the −10 of the camera that the conversion
        // carries.
        Program.Play("hold 366 576 0.05");
        var wave = Assert.Single(Object.FindObjectsOfType<Wave>());
        Assert.Equal((1f, 1f, -1f), (wave.transform.position.x, wave.transform.position.y, wave.transform.position.z));
        // A second tap while the sweep is running must not start another wave.
        Program.Play("hold 100 100 0.05");
        Assert.Single(Object.FindObjectsOfType<Wave>());

        Program.Play("wait 1.1");
        Assert.NotNull(Object.FindObjectOfType<GameLogic>());
        Assert.Null(Object.FindObjectOfType<TitleScreenLogic>());
        Assert.Equal(wave.Color, Camera.main.backgroundColor);
    }

    [Fact]
    public void GameSetsUpItsToneWhenItStartsBeforeTheToneGenerator()
    {
        Program.Boot();
        // The game logic is made before the tone generator, so RunFrame gives it Awake and Start
        // first; one frame (0.02 × 60 = 1.2, rounded to 1) must still leave the first clip on the
        // audio source.
        var game = new GameObject().AddComponent<GameLogic>();
        game.ToneGen = new GameObject().AddComponent<ToneGenerator>();
        game.ToneGen.AudioClips = new[] { new AudioClip() };
        game.ToneGen.PlayingCurve = new AnimationCurve(new Keyframe(0, 1));
        game.WaveGen = new GameObject().AddComponent<WaveGenerator>();
        Program.Play("wait 0.02");
        Assert.Same(game.ToneGen.AudioClips[0], game.ToneGen.GetComponent<AudioSource>().clip);
    }

    [Fact]
    public void HoldingSteersToneWavesAndVibrationTowardTheTarget()
    {
        StartGame();
        var target = LocateTarget();
        var audioSource = Object.FindObjectOfType<AudioSource>();
        Assert.True(audioSource.isPlaying);
        Assert.True(Object.FindObjectOfType<Vibrator>().Enable);

        HoldBelow(target);
        // The hold must leave 8 waves at the finger's height, 0.55 below the target's y, one per
        // pulse.
        Assert.Equal(8, Object.FindObjectsOfType<Wave>().Count(wave => MathF.Abs(wave.transform.position.y - target.y + 0.55f) < 0.001f));
    }

    [Theory]
    [InlineData(RuntimePlatform.Android, 8)]
    [InlineData(RuntimePlatform.LinuxPlayer, 0)]
    public void VibrationPulsesEveryIntervalOnAndroidOnly(RuntimePlatform platform, int pulses)
    {
        StartGame();
        var target = LocateTarget();
        Application.platform = platform;
        Program.Play("wait 0.02");
        // The stub Android bridge prints each Java call that returns nothing, so capturing Console
        // counts the vibrate(100) calls: 8 on Android and none on the Linux player.
        var output = new StringWriter();
        var standardOutput = Console.Out;
        Console.SetOut(output);
        HoldBelow(target);
        Console.SetOut(standardOutput);
        Assert.Equal(pulses, output.ToString().Split('\n').Count(line => line.EndsWith("vibrate(100)")));
    }

    [Fact]
    public void ReachingTheTargetPlaysItsToneAndSweepsInTheNextRound()
    {
        StartGame();
        var background = Camera.main.backgroundColor;
        var vibrator = Object.FindObjectOfType<Vibrator>();
        var audioSource = Object.FindObjectOfType<AudioSource>();
        // Holds each whole world unit from x −2 to 1 and y −4 to 3 for one frame, at pixel 270 +
        // x·96, 480 + y·96, and stops once vibration turns off; the test passes only if the target
        // lies in this grid.
        for (int x = -2; x <= 1 && (x == -2 || vibrator.Enable); x++)
        {
            for (int y = -4; y <= 3 && (y == -4 || vibrator.Enable); y++)
            {
                Program.Play($"hold {270 + x * 96} {480 + y * 96} 0.02");
            }
        }

        Assert.False(vibrator.Enable);
        // On the target, the pan reads 0.5 and the pitch must be one of the 24 tone ratios; the
        // single wave with NoAlphaLoss is the sweep to the next round's colour.
        Assert.Equal(0.5f, audioSource.panStereo);
        Assert.Contains(TonePitches, pitch => MathF.Abs(pitch - audioSource.pitch) < 0.0001f);
        var transition = Object.FindObjectsOfType<Wave>().Single(wave => wave.NoAlphaLoss);

        // While the sweep runs, a half-second hold far from the target must change neither pan nor
        // vibration.
        Program.Play("hold 500 900 0.5");
        Assert.Equal(0.5f, audioSource.panStereo);
        Assert.False(vibrator.Enable);

        // The background then takes the sweep's colour, a complement of the previous round's, and
        // the next touch starts a new round with vibration on.
        Program.Play("wait 0.6");
        Assert.Equal(transition.Color, Camera.main.backgroundColor);
        AssertComplement(background, transition.Color);
        Program.Play("hold 500 900 0.02");
        Assert.True(vibrator.Enable);
        Assert.NotEqual(0.5f, audioSource.panStereo);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void EscapeQuitsOnEitherScreen(bool inGame)
    {
        if (inGame)
        {
            StartGame();
        }
        else
        {
            Program.Boot();
        }

        Program.Play("esc");
        Assert.True(Application.QuitRequested);
    }

    /// <summary>
    /// Taps the screen centre, world 0, 0, on the title for 3 frames, then waits 66 frames for the
    /// sweep into the game scene.
    /// </summary>
    private static void StartGame()
    {
        Program.Boot();
        Program.Play("hold 270 480 0.05");
        Program.Play("wait 1.1");
    }

    /// <summary>
    /// Holds one unit apart in each direction: pan moves by a quarter and pitch by a 32nd of the
    /// target's tone, which gives the offset to the target.
    /// </summary>
    private static Vector2 LocateTarget()
    {
        var audioSource = Object.FindObjectOfType<AudioSource>();
        // Holds at world 0.5, 0.5, then at 1.5, 1.5; the test takes pan = (fingerX − targetX) / 4
        // and pitch = tonePitch × (1 + (fingerY − targetY) / 32).
        Program.Play("hold 318 528 0.02");
        float pan = audioSource.panStereo;
        float pitch = audioSource.pitch;
        Program.Play("hold 414 624 0.02");
        Assert.Equal(0.25f, audioSource.panStereo - pan, 4);
        float tonePitch = 32 * (audioSource.pitch - pitch);
        Assert.Contains(TonePitches, candidate => MathF.Abs(candidate - tonePitch) < 0.001f);

        // Inverts those relations. Example: with target −1, 2 and tone pitch 1, the first point
        // gives pan 0.375 and pitch 0.953125, so x = 0.5 − 1.5 = −1 and y = 0.5 + 32 × 0.046875 =
        // 2.
        var target = new Vector2(0.5f - 4 * pan, 0.5f + 32 * (1 - pitch / tonePitch));
        // The result must already be whole to two decimals; rounding only strips float error.
        Assert.Equal(MathF.Round(target.x), target.x, 2);
        Assert.Equal(MathF.Round(target.y), target.y, 2);
        return new Vector2(MathF.Round(target.x), MathF.Round(target.y));
    }

    /// <summary>
    /// Holds 0.55 units below the target for 0.9 seconds: a pulse every 0.11 seconds, 8 in 54 frames.
    /// </summary>
    private static void HoldBelow(Vector2 target)
    {
        // 0.55 units is 52.8 pixels at 96 a unit; target 1, −2 gives pixel 366, 235.2.
        Program.Play($"hold {270 + target.x * 96} {480 + target.y * 96 - 52.8f} 0.9");
    }

    private static void AssertComplement(Color from, Color to)
    {
        Color.RGBToHSV(from, out float fromHue, out _, out _);
        Color.RGBToHSV(to, out float toHue, out _, out _);
        // The forward hue turn, wrapped into 0..1, must lie between about a quarter and three
        // quarters of the wheel: hues 0.9 then 0.3 give (0.3 − 0.9 + 1) % 1 = 0.4.
        Assert.InRange((toHue - fromHue + 1) % 1, 0.249f, 0.751f);
    }
}
