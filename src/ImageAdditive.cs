using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Brightens its Image additively by _addictiveValue (0 is none), through the image's own copy of
/// its material ("_AdditiveValue").
/// </summary>
[RequireComponent(typeof(Image))]
public class ImageAdditive : MonoBehaviour
{
	[Range(0, 1)]
	public float _addictiveValue;

	private Material _material;

	private void Awake()
	{
		var image = GetComponent<Image>();
		_material = Instantiate(image.material);
		image.material = _material;
	}

	private void LateUpdate()
	{
		_material.SetFloat("_AdditiveValue", _addictiveValue);
	}
}
