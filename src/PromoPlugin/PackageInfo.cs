/*
 * Holds the records for promoted apps. The serializable PackageInfo struct lists the bundle, the
 * store alias and an optional name. PackageData adds the downloaded icon, and MarketBridge hands
 * instances of it to its event and callback.
 */
using UnityEngine;
using System;

namespace PromoPlugin
{
    [System.Serializable]
    public struct PackageInfo
    {
        public string app_bundle;
        public string app_alias;
        public string app_name;

        public PackageInfo(string bundle = "", string alias = "", string _name = "")
        {
            app_bundle = bundle;
            app_name = _name;
            app_alias = alias;
        }

    }

    public class PackageData
    {
        public string app_bundle;
        public string app_alias;
        [Tooltip("Use english by default")]
        public string app_name;
        public Texture2D app_icon;

        public PackageData(string bundle = "", string alias = "", string _name = "", Texture2D icon = null)
        {
            app_name = _name;
            app_alias = alias;
            app_bundle = bundle;
            app_icon = icon;
        }

        /// <summary>
        /// Copies the struct's three fields; a null icon means none was loaded.
        /// </summary>
        public PackageData(PackageInfo info, Texture2D icon = null)
        {
            app_bundle = info.app_bundle;
            app_alias = info.app_alias;
            app_name = info.app_name;
            app_icon = icon;
        }
    }
}
