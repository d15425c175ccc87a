/*
 * Enums shared by the ad code: which ad network to use, which ID slot a provider is configured
 * with, and the game's scene names.
 */
using UnityEngine;
using LitJson;

namespace FenveFen
{
	public enum AdNetwork
	{
		NeatPlug,
		GoogleAds,
		HomeAds
	}
	
	/// <summary>
	/// Each key pairs a network with an ad format. NeatPlug has only banner and interstitial slots
	/// here, while the other two networks also have native and rewarded slots.
	/// </summary>
	public enum ProviderParams
	{
		HOMEADS_BANNER_ID,
		HOMEADS_INTERSTITIAL_ID,
		HOMEADS_NATIVE_ID,
		HOMEADS_REWARDED_ID,
		NEATPLUG_BANNER_ID,
		NEATPLUG_INTERSTITIAL_ID,
		GOOGLEADS_BANNER_ID,
		GOOGLEADS_INTERSTITIAL_ID,
		GOOGLEADS_NATIVE_ID,
		GOOGLEADS_REWARDED_ID,
	}
	
	public enum Scenes
	{
		InitScene,
		OBTAVEL_Splash,
		Push,
		MainMenu,
		NewAdsDemo,
		RateMeScene,
		ride_from_home_H,
		ride_from_shop,
		FinalHelloween,
		Helloween_Runner,
		LivingRoom,
		LivingRoom2,
		ride_to_shop,
		shop_inside,
		cashbox
	}
}
