// Stand-in for UnityEngine.UI (Image, Text, Button), UnityEngine.EventSystems (pointer handlers)
// and UnityEngine.Events. Nothing is drawn: the host's "show" prints what they hold.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color color = Color.white;
		float fill = 1;

		public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }

		/// <summary>Placeholder sprites have no size, so the image keeps its own.</summary>
		public void SetNativeSize() { }
	}

	public class Text : Behaviour
	{
		public string text = "";
	}

	public struct SpriteState
	{
		public Sprite pressedSprite;
	}

	public class Button : Behaviour
	{
		public SpriteState spriteState;
		Image targetImage;

		public Image image { get { return targetImage ?? GetComponent<Image>(); } set { targetImage = value; } }
	}
}

namespace UnityEngine
{
	public static class RectTransformUtility
	{
		/// <summary>With no projection, world units are screen pixels.</summary>
		public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint) { return worldPoint; }

		public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
		{
			localPoint = screenPoint - (Vector2)rect.position;
			return true;
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData { }

	public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();
}
