using UnityEngine;

/// <summary>
/// A glow that turns about its centre once played.
/// </summary>
[RequireComponent(typeof(CanvasGroup))]
public class EffectGlowRotator : MonoBehaviour
{
	[SerializeField] private float _degreesPerSecond = 90f;

	private bool _isPlaying;

	public void Play()
	{
		_isPlaying = true;
	}

	private void Update()
	{
		if (_isPlaying)
			transform.Rotate(0f, 0f, -_degreesPerSecond * Time.deltaTime);
	}
}
