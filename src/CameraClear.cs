using UnityEngine;

/// <summary>
/// A camera that renders into a texture of its own, which other views show instead of the screen.
/// </summary>
[RequireComponent(typeof(Camera))]
public class CameraClear : MonoBehaviour
{
	[SerializeField] private int _width = 256;
	[SerializeField] private int _height = 256;

	private RenderTexture _texture;

	public RenderTexture Texture
	{
		get
		{
			if (_texture == null)
			{
				_texture = RenderTexture.GetTemporary(_width, _height);
				GetComponent<Camera>().targetTexture = _texture;
			}
			return _texture;
		}
	}

	private void OnDestroy()
	{
		if (_texture != null)
			RenderTexture.ReleaseTemporary(_texture);
	}
}
