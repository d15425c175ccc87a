/*
 * Opens the publisher's store page for the account PromoModule reports and logs an OpenPub
 * analytics event with that account.
 */
using UnityEngine;
using FenveFen;

namespace PromoPlugin
{
    public class OpenPublishserAccount : MonoBehaviour
    {

        const string android_market_url = "market://search?q=pub:";
        const string ios_market_url = "itms-apps://itunes.apple.com/developer/";
        const string wp_market_url = "ms-windows-store:search?publisher=";

        public void Action()
        {
            string accaunt = PromoModule.Instance.GetPublisher();
            Application.OpenURL(GetURL(accaunt));

            AnalyticsManager.LogEvent(AnalyticsEvents.OpenPub, accaunt);
        }

        string GetURL(string acc_alias)
        {
            return android_market_url + acc_alias;
        }
    }
}
