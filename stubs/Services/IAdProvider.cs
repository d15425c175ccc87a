// Stand-in for the ad service's provider interface (base of IHomeAdsProvider; nothing calls it),
// and its AdmobAdLib namespace, which IHomeAdsProvider.cs names in a using.
namespace FenveFen
{
    public interface IAdProvider
    {
    }
}

namespace AdmobAdLib
{
}
