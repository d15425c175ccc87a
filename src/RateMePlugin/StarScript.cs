/*
 * Rating-star behaviour. All enabled stars subscribe to one static event, and a press on any star
 * raises that event with the pressed star's x position. Each star then lights itself if it sits at
 * or left of that position and dims itself otherwise. Disabling a star unsubscribes it, so hidden
 * stars stop reacting.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace RateMePlugin
{
	[RequireComponent(typeof(Image))]
	public class StarScript : MonoBehaviour, IEventSystemHandler, IPointerDownHandler
	{
		public bool positive;
		public delegate void Callback(bool positive, float x);
		/// <summary>
		/// Static, so a single event is shared by every star instance.
		/// </summary>
		public static event Callback OnStarClicked;
		private Image img;
		
		public void Awake()
		{
			img = GetComponent<Image>();
		}
		
		public void OnDisable()
		{
			OnStarClicked -= CheckIfActive;
		}
		
		public void OnEnable()
		{
			// A star is dimmed each time it is enabled, before any click.
			SetActive(false);
			OnStarClicked += CheckIfActive;
		}
		
		private void CheckIfActive(bool positive, float x)
		{
			// For example, a press on the star at x=3 lights the stars at x=1, 2 and 3 and dims
			// the star at x=4.
			SetActive(x >= transform.position.x);
		}
		
		private void SetActive(bool active)
		{
			Color c = img.color;
			// Inactive stars keep about 39% opacity (100/255 ≈ 0.392) rather than vanishing.
			c.a = active ? 1f : 100f / 255;
			img.color = c;
		}
		
		public void OnPointerDown(PointerEventData eventData)
		{
			if (OnStarClicked != null)
			{
				OnStarClicked(positive, transform.position.x);
			}
		}
	}
}
