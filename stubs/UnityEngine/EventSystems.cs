// Stand-in for the engine's UnityEngine.EventSystems pointer interfaces and event data.
// Not the real engine: nothing raises pointer events unless a caller does (no mouse here).
namespace UnityEngine.EventSystems
{
	/// <summary>A pointer event: position, movement and the camera of the press.</summary>
	public class PointerEventData
	{
		public Vector2 position { get; set; }
		public Vector2 delta { get; set; }
		public Camera pressEventCamera { get; set; }
	}

	public interface IPointerEnterHandler { void OnPointerEnter(PointerEventData eventData); }
	public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }
	public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
	public interface IScrollHandler { void OnScroll(PointerEventData eventData); }
}
