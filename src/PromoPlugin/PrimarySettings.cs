/*
 * Holds static promo settings: flags read by the promo code, a fallback publisher account, a
 * built-in list of promoted apps and a list of supported languages. LoadProjectSettings swaps in
 * the list and account configured for the current platform from ProjectSettingsManager. It keeps
 * the built-in values when the platform's entries are empty.
 */
using UnityEngine;
using System.Collections.Generic;
using FenveFen;

namespace PromoPlugin
{
    public static class PrimarySettings
    {
        public static bool show_banner_on_disable = false;
        // trigger for local announce of requested apps
        public static bool announce_local = true;
        // do we need to receive app name? false - frees up some minor network resources (25%)
        public static bool receive_app_name = false;

        public static bool use_locale_override = false;

        public static string default_acc = "Sample+Play+Studio";

        // (Bundle name/ID, Market alias)

        public static List<PackageInfo> primary_set = new List<PackageInfo> {

             new PackageInfo("com.alratec.supermarket", "com.alratec.supermarket", string.Empty),
             new PackageInfo("com.obtavel.psvn_goodnight_hippo_2", "com.obtavel.psvn_goodnight_hippo_2", string.Empty),
             new PackageInfo("com.psvn.doors100", "com.psvn.doors100", string.Empty),
             new PackageInfo("com.psvn.traumatologist", "com.psvn.traumatologist", string.Empty),
             new PackageInfo("com.psvn.SpagettiNew", "com.psvn.SpagettiNew", string.Empty),
            
             new PackageInfo("com.melnolix.supermarket", "id1031486293", string.Empty),
             new PackageInfo("com.OBTAVEL.BabyCookingSchool", "id1161119568", string.Empty),
             new PackageInfo("com.OBTAVELStudio.KidsMiniGames", "id1033482266", string.Empty),
             new PackageInfo("com.OBTAVELGamestudio.BeachFamilyBusiness", "id1164932277", string.Empty),
             new PackageInfo("com.OBTAVEL.RedRidingHood", "id1167957824", string.Empty),

        };

        public static List<SystemLanguage> supported_languages = new List<SystemLanguage> {
        
            SystemLanguage.English,
            SystemLanguage.Russian,
            SystemLanguage.Ukrainian
        };
        
        public static void LoadProjectSettings()
        {
            List<PackageInfo> pckgInfo = null;
            ProjectSettingsContainer settings = ProjectSettingsManager.settings;
            string acc_alias = null;

            // Any platform code other than 0, 1 or 2 leaves both locals null, so nothing is
            // replaced.
            switch (ServiceUtils.GetPlatform())
            {
                case 0: // android
                    pckgInfo = settings.android_promoset;
                    acc_alias = settings.android_promo_account;
                    break;

                case 1: // ios
                    pckgInfo = settings.ios_promoset;
                    acc_alias = settings.ios_promo_account;
                    break;

                case 2: // windows
                    pckgInfo = settings.windows_promoset;
                    acc_alias = settings.windows_promo_account;
                    break;
            }

            // The settings list is assigned by reference, so later changes to either list show in
            // both. An empty list or a blank account keeps the built-in value.
            if (pckgInfo != null && pckgInfo.Count > 0) primary_set = pckgInfo;
            if (!string.IsNullOrEmpty(acc_alias)) default_acc = acc_alias;

        }
    }

}
