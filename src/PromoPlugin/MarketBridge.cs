/*
 * Fetches store pages for promoted apps and extracts each app's name and icon address by searching
 * the page text for fixed markers. It then downloads the icon and publishes the result. EnqueItems
 * starts one GetPackageDataOneShot coroutine per entry and refuses a new batch while downloads are
 * pending. Each coroutine builds the page address with GetMarketURL, extracts values through
 * GetApplicationName and GetIconURL, then raises the static OnDataReceived event and/or an
 * EditorAction callback. Platform branching goes through ServiceUtils.GetPlatform, with 0 Android,
 * 1 iOS and 2 Windows.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

namespace PromoPlugin 
{
    public class MarketBridge : MonoBehaviour 
    {        
        /// <summary>
        /// FormatIconURL puts this scheme in front of addresses found on non-iOS pages.
        /// </summary>
        const string protocol_alias = "http:";
        // we can hardcode this stuff to make stable version
        const string android_app_icon_tag = "<img class=\"cover-image\" src=\"";
        const string android_app_icon_tag_close = "\"";
        /// <summary>
        /// On iOS, GetIconURL starts the icon search at this header, skipping any earlier match of
        /// the src marker.
        /// </summary>
        const string ios_app_icon_header = "class=\"lockup product application";
        const string ios_app_icon_tag = "src-swap-high-dpi=\"";
        const string ios_app_icon_tag_close = "\"";
        const string wp_app_icon_tag_1 = "<img class=\"cli_image m-b-lg srv_screenshot srv_microdata\" itemprop=\"screenshot\" src=\"";
        const string wp_app_icon_tag_close_1 = "?w=100&amp;h=100&amp;q=60";
        const string wp_app_icon_tag_2 = "<meta property=\"og:image\" content=\"";
        const string wp_app_icon_tag_close_2 = "?w=150&amp;h=150&amp;q=60";
        const string android_app_name_tag = "<div class=\"id-app-title\" tabindex=\"0\">";
        const string android_app_name_tag_close = "</div>";
        const string ios_app_name_tag = "<h1 itemprop=\"name\">";
        const string ios_app_name_tag_close = "</h1>";
        const string wp_app_name_tag = "<h1 id=\"page-title\" class=\"header-small m-v-n srv_title srv_microdata\" itemprop=\"name\">";
        const string wp_app_name_tag_close = "</h1>";
        // template market pages
        const string android_market_url = "https://play.google.com/store/apps/details?id=";
        const string ios_market_url_1 = "https://itunes.apple.com/";
        const string ios_market_url_2 = "app/";
        const string wp_market_url_1 = "https://www.microsoft.com/";
        const string wp_market_url_2 = "store/phoneappid/";
        /// <summary>
        /// GetAppMarketURL uses these store-app links, while GetMarketURL downloads the web page
        /// templates above.
        /// </summary>
        const string android_makret_app_url = "market://details?id=";
        const string ios_market_app_url = "itms-apps://itunes.apple.com/app/";
        const string wp_market_app_url = "ms-windows-store:navigate?appid=";
        // class rest
        public static MarketBridge Instance;
        /// <summary>
        /// Direct calls to GetPackageDataOneShot, such as one passing an EditorAction, raise this
        /// too and block EnqueItems in the same way.
        /// </summary>
        private int in_progress = 0;
        /// <summary>
        /// Downloaded icons narrower than this many pixels are discarded and reported as null.
        /// </summary>
        private float min_texture_width = 100f;
        // Nice club style, yep, delegates once again
        public delegate void Action(string app_bundle, PackageData info);
        public delegate void EditorAction(PackageData info);
        /// <summary>
        /// Raised once per finished download with announce set, including failed ones, which carry
        /// an empty name and a null icon.
        /// </summary>
        public static event Action OnDataReceived;

        void Awake()  
        {            
            // The first instance to wake keeps Instance; later ones leave it unchanged.
            if (Instance == null) Instance = this;
        }        
            
        // next section basically using MarketConnection API - to put enought packages in bridge channel
        public void EnqueItems(PackageInfo[] package_info, float delay = 0, bool ovverride_locale = false)
        {
            // A new batch is ignored while in_progress is positive: each download counts itself
            // in GetPackageDataOneShot until its result is known.
            if (in_progress <= 0)
                for (int i = 0; i < package_info.Length; i++)
                {
                    // Starts are staggered, so the entry at index 3 waits 0.3 s. StartCoroutine
                    // runs each coroutine up to its first yield right away, so in_progress already
                    // counts every entry when the loop ends.
                    float startup_delay = i * 0.1f;
                    StartCoroutine(GetPackageDataOneShot(package_info[i], announce: true, ovverride_locale: ovverride_locale, delay: startup_delay));
                }
            else if (PromoModule.debug)
                UnityEngine.Debug.Log("PromoModule: There still " + in_progress + " downloads in progress");
        }
        // those method provide diferent ACTION LINKS for supported platforms
        public static string GetMarketURL(string app_alias, bool locale_override)
        {
            // An unknown platform code gives an empty string. With the locale override, Android
            // appends an hl query parameter, while iOS and Windows insert the locale and a slash
            // before the path. For example, alias x and locale ru on iOS give ios_market_url_1 +
            // "ru/app/x".
            string URL = string.Empty;
            switch (ServiceUtils.GetPlatform())
            {
                case 0:
                    URL = android_market_url + app_alias + (locale_override ? "&hl=" + ServiceUtils.GetCurrentLocale() : string.Empty);
                    break;
                case 1:
                    URL = ios_market_url_1 + (locale_override ? ServiceUtils.GetCurrentLocale() + "/" : string.Empty) + ios_market_url_2 + app_alias;
                    break;
                case 2:
                    URL = wp_market_url_1 + (locale_override ? ServiceUtils.GetCurrentLocale() + "/" : string.Empty) + wp_market_url_2 + app_alias;
                    break;
            }
            return URL;
        }

        public static string GetAppMarketURL(string app_alias)
        {
            // Uses the same platform switch but adds no locale; an unknown platform gives an empty
            // string.
            string URL = string.Empty;
            switch (ServiceUtils.GetPlatform())
            {
                case 0:
                    URL = android_makret_app_url + app_alias;
                    break;
                case 1:
                    URL = ios_market_app_url + app_alias;
                    break;
                case 2:
                    URL = wp_market_app_url + app_alias;
                    break;
            }

            return URL;            
        }        

        public static string FormatAppAlias(string app_alias)
        {
            return app_alias;
        }        
        // this one generate tag string that point on place there app icon url can be found
        public static string GetIconTag(bool close)
        {
            string tag = string.Empty;
            switch (ServiceUtils.GetPlatform())
            {
                case 0:
                    tag = close ? android_app_icon_tag_close : android_app_icon_tag;
                    break;
                case 1:
                    tag = close ? ios_app_icon_tag_close : ios_app_icon_tag;
                    break;
                case 2:
                    tag = close ? wp_app_icon_tag_close_2 : wp_app_icon_tag_2;
                    break;
            }
            return tag;
        }
        // this one do the same for app name
        public static string GetNameTag(bool close)
        {
            string tag = string.Empty;
            switch (ServiceUtils.GetPlatform())
            {
                case 0:
                    tag = close ? android_app_name_tag_close : android_app_name_tag;
                    break;
                case 1:
                    tag = close ? ios_app_name_tag_close : ios_app_name_tag;
                    break;
                case 2:
                    tag = close ? wp_app_name_tag_close : wp_app_name_tag;
                    break;
            }
            return tag;
        }

        public IEnumerator GetPackageDataOneShot(PackageInfo package_info, EditorAction call = null, bool announce = true, bool ovverride_locale = false, float delay = 0)
        {
			// The count rises before the optional delay, so a start still waiting out its delay
			// already blocks EnqueItems.
			in_progress++;
			if (delay > 0)
				yield return new WaitForSeconds (delay);
			string URL = GetMarketURL(package_info.app_alias, ovverride_locale);
            WWW www = new WWW(URL);
            string app_name = string.Empty;
            Texture2D icon = null;
            yield return www;
            // A request error skips all parsing, leaving the name empty and the icon null. An
            // empty page body does the same without logging.
            if (!string.IsNullOrEmpty(www.error))
            {
                // do some debug showup here
                if (PromoModule.debug) UnityEngine.Debug.LogWarning("PromoModule: Request error=" + www.error + "\nURL=" + URL);
            }
            else if (www.text.Length > 0)
            {
                // check if it's needed
                if (PrimarySettings.receive_app_name)
                {
                    app_name = GetApplicationName(www.text);
                }

                // The icon address can come back empty when its markers are missing; it is still
                // requested, and any error is only logged.
                string icon_url = GetIconURL(www.text);

                // download icon
                www = new WWW(icon_url);
                yield return www;

                if (!string.IsNullOrEmpty(www.error))
                {
                    if (PromoModule.debug) UnityEngine.Debug.LogWarning("PromoModule: Request error URL=" + icon_url + " error = " + www.error);
                }
                else if (www.texture.width >= min_texture_width)
                {
                    icon = www.texture;
                 }
            }
            // The count drops on every path before the result is handed out, so a handler can
            // start a new batch.
            in_progress--;
            // or we want to push result straight in cache
            if (announce && OnDataReceived != null)
            {
                // The event and the callback each get their own PackageData built from the same
                // values, and both fire when announce is true and call is set.
                OnDataReceived(package_info.app_bundle, new PackageData(package_info.app_bundle, package_info.app_alias, app_name, icon));
            }
            // or we want to send it to some kind of editor feedback receiver
            if (call != null) call(new PackageData(package_info.app_bundle, package_info.app_alias, app_name, icon));            
        }

        static private string GetApplicationName(string txt)
        {
            string name_tag = GetNameTag(false);
            // For example, an iOS page with the name's opening marker, then Abc, then </h1> yields
            // Abc. A missing opening marker, a missing closing marker or an empty name all give an
            // empty string, because the close must lie strictly after the start.
            int app_name_start = txt.IndexOf(name_tag);
            if (app_name_start >= 0)
            {
                app_name_start += name_tag.Length;
                string name_tag_close = GetNameTag(true);
                int app_name_lenght = txt.IndexOf(name_tag_close, app_name_start);
                if (app_name_lenght > app_name_start)
                {
                    return txt.Substring(app_name_start, app_name_lenght - app_name_start);
                }
            }
            return string.Empty;
        }

        static private string GetIconURL(string txt)
        {
            string target_url = string.Empty;
            string icon_url_tag = GetIconTag(false);
            // If the header is absent, no icon is searched for and the URL stays empty.
            int start_trim_at = ServiceUtils.GetPlatform() == 1 ? txt.IndexOf(ios_app_icon_header): 0;
            int inner_tag_end = start_trim_at >= 0 ? txt.IndexOf(icon_url_tag, start_trim_at) : -1;
            if (inner_tag_end >= 0)
            {
                inner_tag_end += icon_url_tag.Length;
                string icon_url_tag_close = GetIconTag(true);
                int outer_tag_start = txt.IndexOf(icon_url_tag_close, inner_tag_end);
                // The address must be non-empty: the closing marker has to appear strictly after
                // the value starts.
                if (outer_tag_start > inner_tag_end)
                {
                    target_url = FormatIconURL(txt.Substring(inner_tag_end, outer_tag_start - inner_tag_end));
                    if (ServiceUtils.GetPlatform() == 0)
                        
                        target_url = target_url.Replace("=w300-rw", "=w300");					
				}
            }
            return target_url;
        }

        public static string FormatIconURL(string found_url)
        {
            // Every platform except iOS gets the http: scheme in front; iOS values are returned as
            // found.
            if (ServiceUtils.GetPlatform()!=1)
                found_url = protocol_alias + found_url;
			return found_url;

        }
    }
}
