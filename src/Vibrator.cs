/*
 * Pulses the device vibrator every VibrateInterval seconds while Enable is set, each pulse lasting
 * VibrateDuration. On platforms other than Android a pulse does nothing. ResetInterval makes the
 * next enabled Update pulse immediately.
 */
using UnityEngine;

public class Vibrator : MonoBehaviour
{
    public float VibrateInterval = 1;
    public float VibrateDuration = 0.1f;
    public bool Enable = false;

    public bool isVibrating = true;

    private float vibrateTime;
    private float intervalTime;

    void Start ()
    {
    }
    
    public void ResetInterval()
    {
        // MaxValue exceeds any interval, so the next check passes and the timer restarts from
        // zero.
        intervalTime = float.MaxValue;
    }

	void Update ()
    {
	    if (Enable)
        {
            // The timer advances only while enabled, so a pause resumes from the same point.
            if (intervalTime >= VibrateInterval)
            {
                intervalTime = 0;
                Vibrate();
            }

            intervalTime += Time.deltaTime;
        }
	}

    void Vibrate ()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            const string vibratorClassName = "android.os.Vibrator";
            const string unityPlayerClassName = "com.unity3d.player.UnityPlayer";
            const string currentActivityFieldName = "currentActivity";
            const string activityVibratorMethodName = "getSystemService";
            const string activityVibratorFieldName = "VIBRATOR_SERVICE";
            const string vibratorVibrateMethodName = "vibrate";

            // Goes through Unity's Java bridge to reach the current activity, asks it for the
            // VIBRATOR_SERVICE system service, then calls vibrate with milliseconds.
            var unityPlayer = new AndroidJavaClass(unityPlayerClassName);
            var currentActivity = unityPlayer.GetStatic<AndroidJavaObject>(currentActivityFieldName);
            var vibrator = new AndroidJavaClass(vibratorClassName);
            var androidVibrator = currentActivity.Call<AndroidJavaObject>(activityVibratorMethodName,
                currentActivity.GetStatic<string> (activityVibratorFieldName));

            // Seconds are converted to milliseconds, so 0.1 becomes 100.
            androidVibrator.Call(vibratorVibrateMethodName, (long) (VibrateDuration * 1000));

            // The Java references are created anew for every pulse and released here.
            unityPlayer.Dispose();
            currentActivity.Dispose();
            vibrator.Dispose();
            androidVibrator.Dispose();
        }
    }
}
