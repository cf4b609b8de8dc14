/// <summary>
/// Fps thresholds, sample count and scale steps read by LodManager's rescaling.
/// </summary>
public class ScaleData
{
    public int maxFpsCounter = 480;
    public int maxFps = 53;
    public int minFps = 33;
    public int fpsStep = 6;

    public float scaleStep = 0.15f;
    public float minScale = 0.6666667f;

}
