using UnityEngine;

namespace PromoPlugin
{
    /// <summary>
    /// The store platform and the device language, as the plug-in's URLs need them.
    /// </summary>
    public static class ServiceUtils
    {
        /// <summary>
        /// 0 Android, 1 iOS, 2 Windows store; any other platform counts as Android.
        /// </summary>
        public static int GetPlatform()
        {
            switch (Application.platform)
            {
                case RuntimePlatform.IPhonePlayer:
                    return 1;
                case RuntimePlatform.WSAPlayer:
                    return 2;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Two-letter ISO code of the device language; English for languages not listed.
        /// </summary>
        public static string GetCurrentLocale()
        {
            switch (Application.systemLanguage)
            {
                case SystemLanguage.Russian:
                    return "ru";
                case SystemLanguage.Ukrainian:
                    return "uk";
                case SystemLanguage.Spanish:
                    return "es";
                case SystemLanguage.French:
                    return "fr";
                case SystemLanguage.German:
                    return "de";
                case SystemLanguage.Indonesian:
                    return "id";
                case SystemLanguage.Italian:
                    return "it";
                case SystemLanguage.Polish:
                    return "pl";
                case SystemLanguage.Portuguese:
                    return "pt";
                default:
                    return "en";
            }
        }
    }
}
