using System.Collections.Generic;
using UnityEngine;
using LitJson;
using PromoPlugin;

namespace FenveFen
{
	/// <summary>
	/// The project's settings, read once from Resources/ProjectSettings (JSON).
	/// </summary>
	public static class ProjectSettingsManager
	{
		static ProjectSettingsContainer _settings;

		public static ProjectSettingsContainer settings
		{
			get
			{
				if (_settings == null)
				{
					TextAsset file = Resources.Load("ProjectSettings") as TextAsset;
					_settings = JsonMapper.ToObject<ProjectSettingsContainer>(file.text);
				}
				return _settings;
			}
		}
	}

	/// <summary>
	/// Promoted apps and publisher account per store; empty ones keep the plug-in's defaults.
	/// </summary>
	public class ProjectSettingsContainer
	{
		public List<PackageInfo> android_promoset;
		public List<PackageInfo> ios_promoset;
		public List<PackageInfo> windows_promoset;

		public string android_promo_account;
		public string ios_promo_account;
		public string windows_promo_account;
	}
}
