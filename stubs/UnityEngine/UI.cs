// Stand-in for the engine's UI (UnityEngine.UI graphics, CanvasGroup, CanvasRenderer, RectTransformUtility).
// Not the real engine: values are kept (text, colour, alpha, sprite), nothing is drawn.
using System;

namespace UnityEngine
{
	/// <summary>Alpha and interaction of a UI group (kept).</summary>
	public class CanvasGroup : Behaviour
	{
		public float alpha { get; set; } = 1f;
		public bool interactable { get; set; } = true;
		public bool blocksRaycasts { get; set; } = true;
	}

	/// <summary>Draw state of a UI element (kept).</summary>
	public class CanvasRenderer : Component
	{
		Color _color = Color.white;
		public void SetColor(Color color) { _color = color; }
		public Color GetColor() { return _color; }
		public void SetAlpha(float alpha) { _color.a = alpha; }
		public float GetAlpha() { return _color.a; }
	}

	/// <summary>Root of a UI tree (kept).</summary>
	public class Canvas : Behaviour
	{
		public int sortingOrder { get; set; }
		public Camera worldCamera { get; set; }
	}

	/// <summary>Rect transform helpers.</summary>
	public static class RectTransformUtility
	{
		/// <summary>Screen point to the rect's local point: through the camera's plane when a camera is given, else screen space.</summary>
		public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
		{
			Vector3 world = cam != null ? cam.ScreenToWorldPoint(new Vector3(screenPoint.x, screenPoint.y, 0f)) : new Vector3(screenPoint.x, screenPoint.y, 0f);
			world.z = rect.position.z;
			localPoint = rect.InverseTransformPoint(world);
			return true;
		}
	}
}

namespace UnityEngine.UI
{
	/// <summary>Base of the UI graphics: colour and material kept.</summary>
	public class Graphic : Behaviour
	{
		Material _material;
		public virtual Color color { get; set; } = Color.white;
		public virtual Material material { get { return _material; } set { _material = value; } }
		public bool raycastTarget { get; set; } = true;
		public RectTransform rectTransform { get { return transform as RectTransform ?? gameObject.AddComponent<RectTransform>(); } }
		public CanvasRenderer canvasRenderer { get { return gameObject.GetComponent<CanvasRenderer>() ?? gameObject.AddComponent<CanvasRenderer>(); } }
	}

	/// <summary>A graphic a mask can clip.</summary>
	public class MaskableGraphic : Graphic { }

	/// <summary>Shows a sprite (kept).</summary>
	public class Image : MaskableGraphic
	{
		public Sprite sprite { get; set; }
		public Sprite overrideSprite { get { return sprite; } set { sprite = value; } }
		public float fillAmount { get; set; } = 1f;
		public bool preserveAspect { get; set; }
	}

	/// <summary>Shows a string (kept).</summary>
	public class Text : MaskableGraphic
	{
		public virtual string text { get; set; } = "";
		public int fontSize { get; set; } = 14;
		public TextAnchor alignment { get; set; }
	}

	/// <summary>A value between min and max.</summary>
	public class Slider : Selectable
	{
		float _value;
		public float minValue { get; set; }
		public float maxValue { get; set; } = 1f;
		public float value { get { return _value; } set { _value = Mathf.Clamp(value, minValue, maxValue); } }
		public float normalizedValue { get { return maxValue != minValue ? (_value - minValue) / (maxValue - minValue) : 0f; } set { value = minValue + (maxValue - minValue) * value; } }
	}

	/// <summary>Base of the interactive UI elements.</summary>
	public class Selectable : Behaviour
	{
		public bool interactable { get; set; } = true;
	}
}
