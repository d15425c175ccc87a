// Stand-in for the engine's UI and event system (UnityEngine.UI, UnityEngine.EventSystems):
// images, texts, scroll views and layout groups that size their rect to their children.
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
		public bool raycastTarget = true;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		public float fillAmount = 1f;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class ScrollRect : Behaviour
	{
		public RectTransform content;
	}

	/// <summary>Sizes its own rect along its axis to its active children, with padding and spacing.</summary>
	public abstract class LayoutGroup : Behaviour
	{
		public RectOffset padding = new RectOffset();
		public float spacing;
		internal abstract bool Vertical { get; }

		internal static void LayoutAll()
		{
			foreach (LayoutGroup g in Physics.All<LayoutGroup>().ToList())
			{
				var rt = g.transform as RectTransform;
				if (!g.isEnabled || rt == null) continue;
				var kids = rt.children.Where(c => c.gameObject.activeSelf).OfType<RectTransform>().ToList();
				float sum = kids.Sum(k => g.Vertical ? k.sizeDelta.y : k.sizeDelta.x) + g.spacing * System.Math.Max(0, kids.Count - 1);
				Vector2 size = rt.sizeDelta;
				if (g.Vertical) size.y = g.padding.top + g.padding.bottom + sum;
				else size.x = g.padding.left + g.padding.right + sum;
				rt.sizeDelta = size;
			}
		}
	}

	public class VerticalLayoutGroup : LayoutGroup { internal override bool Vertical { get { return true; } } }
	public class HorizontalLayoutGroup : LayoutGroup { internal override bool Vertical { get { return false; } } }
}

namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler { }

	public interface IPointerDownHandler : IEventSystemHandler
	{
		void OnPointerDown(PointerEventData eventData);
	}

	public class PointerEventData
	{
		public Vector2 position;
		public PointerEventData(EventSystem eventSystem) { }
	}

	public class EventSystem : Behaviour
	{
		public static EventSystem current { get { return Physics.All<EventSystem>().FirstOrDefault(e => e.isEnabled); } }

		/// <summary>Whether the pointer is over an active UI image that takes rays.</summary>
		public bool IsPointerOverGameObject()
		{
			Vector3 p = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			foreach (UI.Image img in Physics.All<UI.Image>())
			{
				var rt = img.transform as RectTransform;
				if (!img.isEnabled || !img.raycastTarget || rt == null) continue;
				var b = new Bounds(rt.position, Vector3.Scale((Vector3)rt.sizeDelta, rt.lossyScale));
				if (b.Holds2D(p)) return true;
			}
			return false;
		}
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
	/// <summary>The cash box names this namespace in a using and calls nothing in it.</summary>
	public class GameCenterPlatform { }
}
