// Stand-in for the ad service's banner placement and size values (only those the game names).
namespace FenveFen
{
    public static class AdsInterop
    {
        public enum AdPosition { Bottom_Right }

        public enum AdSize { Standard_banner_320x50 }
    }
}
