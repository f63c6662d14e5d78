// Stand-in for the engine's UI (UnityEngine.UI graphics, CanvasGroup, CanvasRenderer, RectTransformUtility).
// Not the real engine: values are kept (text, colour, alpha, sprite), nothing is drawn.
namespace UnityEngine
{
	/// <summary>Alpha of a UI group (kept).</summary>
	public class CanvasGroup : Behaviour
	{
		public float alpha { get; set; } = 1f;
	}

	/// <summary>Draw colour of a UI element (kept).</summary>
	public class CanvasRenderer : Component
	{
		Color _color = Color.white;
		public void SetColor(Color color) { _color = color; }
		public Color GetColor() { return _color; }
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
		public virtual Color color { get; set; } = Color.white;
		public virtual Material material { get; set; }
	}

	/// <summary>Shows a sprite (kept).</summary>
	public class Image : Graphic
	{
		public Sprite sprite { get; set; }
	}

	/// <summary>Shows a string (kept).</summary>
	public class Text : Graphic
	{
		public virtual string text { get; set; } = "";
	}
}
