/*
 * Shares one particle render texture among all cells. The first cell to start keeps its camera's
 * texture in a static field, and each later cell shows that texture and turns off its own
 * particles and camera.
 */
using UnityEngine;

using UnityEngine.UI;
using UnityEngine.Events;

public class ReelCellTypeA : MonoBehaviour {

	public CameraClear cameraClear;
    public ParticleSystem particle;
    public RawImage rawImage;

    public static RenderTexture particleTexture;

    public void Start()
    {
        if (particleTexture == null)
        {
            particleTexture = cameraClear.Texture;
        }
        else
        {
            rawImage.texture = particleTexture;
            particle.gameObject.SetActive(false);
            cameraClear.gameObject.SetActive(false);
        }
    }
}
