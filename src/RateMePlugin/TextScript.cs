/*
 * Sets the attached Text to RateMeModule's localised text each time the object is enabled, so the
 * text refreshes on every reactivation.
 */
using UnityEngine;
using UnityEngine.UI;

namespace RateMePlugin
{
	[RequireComponent(typeof(Text))]
	public class TextScript : MonoBehaviour
	{
		private Text txt;
		
		public void Awake()
		{
			txt = GetComponent<Text>();
		}
		
		public void OnEnable()
		{
			txt.text = RateMeModule.Instance.GetLocalisedText();
		}
	}
}
