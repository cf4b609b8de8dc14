/*
 * Shows frames per second in a UI Text, sampling in a coroutine, and hides the text when the saved
 * preference is off.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class FPSCounter : MonoBehaviour
{
    public const string KEY_FPS_COUNTER = "FPSCounter";

    /* The text component we will display the FPS into. */
    public Text fpsText;

    /* We will update our FPS couter this many seconds. */
    public float frequency = 0.5f;

    private void Start()
    {
        StartCoroutine(FPS());
        // An unset preference counts as 1, so the counter shows unless the stored value is
        // something else.
        bool isOn = PlayerPrefs.GetInt(KEY_FPS_COUNTER, 1) == 1 ? true : false;
        if (!isOn && fpsText != null)
        {
            fpsText.enabled = false;
        }
    }

    /* Our custom FPS counter IENumerator. */
    private IEnumerator FPS()
    {
        // Runs until the object stops, and keeps updating the text even while it is disabled.
        for (;;)
        {
            int lastFrameCount = Time.frameCount;
            float lastTime = Time.realtimeSinceStartup;
            yield return new WaitForSeconds(frequency);
            float timeSpan = Time.realtimeSinceStartup - lastTime;
            int frameCount = Time.frameCount - lastFrameCount;
            // Frames divided by real seconds elapsed; for example, 31 frames over 0.5 s gives 62.
            int fps = Mathf.RoundToInt(frameCount / timeSpan);

            fpsText.text = fps + " fps";
            // Above 20 is green, 11 to 20 is yellow, and 10 or below is red.
            fpsText.color = (fps > 20 ? Color.green : (fps > 10 ? Color.yellow : Color.red));
        }
    }

    public void TurnOn()
    {
        fpsText.enabled = true;
    }

    public void TurnOff()
    {
        fpsText.enabled = false;
    }
}
