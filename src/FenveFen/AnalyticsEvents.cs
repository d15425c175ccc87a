/*
 * Names the analytics events, from application start and close to ad clicks and per-network
 * errors.
 */
namespace FenveFen
{
	public enum AnalyticsEvents
	{
		StartApplication,
		CloseApplication,
		LogScreen,
		BannerClicked,
		InterstitialClicked,
		OpenPub,
		OpenPromo,
		Custom,
		NeatPlugError,
		HomeAdsError,
	}
}
