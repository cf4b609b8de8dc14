// Stand-in for UnityEngine.UI graphics (Graphic, MaskableGraphic, Image, RawImage, Mask), headless: they hold their values; nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public abstract class Graphic : UIBehaviour
	{
		static Material s_DefaultMaterial;

		[SerializeField] protected Material m_Material;
		[SerializeField] Color m_Color = Color.white;
		[SerializeField] bool m_RaycastTarget = true;

		public virtual Color color { get => m_Color; set => m_Color = value; }
		public virtual bool raycastTarget { get => m_RaycastTarget; set => m_RaycastTarget = value; }
		public virtual Material material
		{
			get => m_Material != null ? m_Material : s_DefaultMaterial ??= new Material { name = "Default UI Material" };
			set => m_Material = value;
		}
		public RectTransform rectTransform => GetComponent<RectTransform>();
		public Canvas canvas => GetComponentInParent<Canvas>();

		// Whether the screen point lies on this graphic's rectangle: through cam, or on an overlay canvas (cam null)
		// whose centre is the screen's centre.
		internal bool Contains(Vector2 screenPoint, Camera cam, Canvas canvas)
		{
			var rt = rectTransform;
			if (rt == null) return false;
			var corners = new Vector3[4];
			rt.GetWorldCorners(corners);
			if (cam == null)
			{
				screenPoint = (screenPoint - new Vector2(Screen.width, Screen.height) * 0.5f) / canvas.scaleFactor;
				for (int i = 0; i < 4; i++) corners[i] = canvas.transform.InverseTransformPoint(corners[i]);
			}
			Vector2 min = new Vector2(float.MaxValue, float.MaxValue), max = new Vector2(float.MinValue, float.MinValue);
			foreach (var c in corners)
			{
				Vector2 p = cam != null ? (Vector2)cam.WorldToScreenPoint(c) : (Vector2)c;
				min = Vector2.Min(min, p);
				max = Vector2.Max(max, p);
			}
			return screenPoint.x >= min.x && screenPoint.x <= max.x && screenPoint.y >= min.y && screenPoint.y <= max.y;
		}
	}

	public abstract class MaskableGraphic : Graphic { }

	public class Image : MaskableGraphic
	{
		public enum Type { Simple, Sliced, Tiled, Filled }

		[SerializeField] Sprite m_Sprite;
		[SerializeField] Type m_Type;
		[SerializeField] float m_FillAmount = 1f;

		public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
		public Type type { get => m_Type; set => m_Type = value; }
		public float fillAmount { get => m_FillAmount; set => m_FillAmount = Mathf.Clamp01(value); }

		// The rectangle takes the sprite's size in pixels (at the UI's 100 pixels per unit).
		public void SetNativeSize()
		{
			if (m_Sprite == null || rectTransform == null) return;
			float scale = 100f / m_Sprite.pixelsPerUnit;
			rectTransform.sizeDelta = new Vector2(m_Sprite.rect.width * scale, m_Sprite.rect.height * scale);
		}
	}

	public class RawImage : MaskableGraphic
	{
		[SerializeField] Texture m_Texture;

		public Texture texture { get => m_Texture; set => m_Texture = value; }
	}

	// Clipping is a drawing matter; headless the mask only marks its object.
	public class Mask : UIBehaviour { }
}
