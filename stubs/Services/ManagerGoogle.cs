// Stand-in for the ad service (Google ads manager): a plain object that records (prints) the
// banner request instead of showing a banner.
using UnityEngine;

namespace FenveFen
{
    public class ManagerGoogle
    {
        static ManagerGoogle instance;

        public static ManagerGoogle Instance
        {
            get { return instance ?? (instance = new ManagerGoogle()); }
        }

        public void RefreshSmallBanner(AdsInterop.AdPosition pos, AdsInterop.AdSize size)
        {
            Host.Log("ad: banner " + pos + " " + size);
        }
    }
}
