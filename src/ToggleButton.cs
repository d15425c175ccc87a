using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// A two-state button: a tap flips the state and reports it; an "on" state shows the Image dimmed.
/// </summary>
public class ToggleButton : MonoBehaviour, IPointerDownHandler
{
	bool state;

	/// <summary>
	/// Shows the state without calling OnValueChanged.
	/// </summary>
	public void SetToggle(bool param)
	{
		state = param;
		Show();
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		state = !state;
		Show();
		OnValueChanged(state);
	}

	protected virtual void OnValueChanged(bool param)
	{
	}

	void Show()
	{
		Image img = GetComponent<Image>();

		if (img != null)
		{
			Color c = img.color;
			c.a = state ? 0.5f : 1f;
			img.color = c;
		}
	}
}
