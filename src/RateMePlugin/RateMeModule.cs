using System.Collections.Generic;
using UnityEngine;
using PromoPlugin;

namespace RateMePlugin
{
	/// <summary>
	/// The rate-me prompt: its text in the device language, and the stars' answer: a positive star
	/// opens this app's store page, and either answer closes the prompt.
	/// </summary>
	public class RateMeModule : MonoBehaviour
	{
		public static RateMeModule Instance;

		/// <summary>
		/// This app's alias in the store.
		/// </summary>
		public string app_alias;

		static Dictionary<SystemLanguage, string> texts = new Dictionary<SystemLanguage, string>
		{
			{ SystemLanguage.English, "Do you like the game? Rate it!" },
			{ SystemLanguage.Russian, "Вам нравится игра? Оцените её!" },
			{ SystemLanguage.Ukrainian, "Вам подобається гра? Оцініть її!" },
		};

		public void Awake()
		{
			Instance = this;
		}

		public void OnEnable()
		{
			StarScript.OnStarClicked += StarClicked;
		}

		public void OnDisable()
		{
			StarScript.OnStarClicked -= StarClicked;
		}

		public string GetLocalisedText()
		{
			string text;
			if (texts.TryGetValue(Application.systemLanguage, out text))
				return text;
			return texts[SystemLanguage.English];
		}

		private void StarClicked(bool positive, float x)
		{
			if (positive)
				Application.OpenURL(MarketBridge.GetAppMarketURL(app_alias));

			// Closes a moment later, so the lit stars are seen.
			Invoke("Close", 0.5f);
		}

		private void Close()
		{
			gameObject.SetActive(false);
		}
	}
}
