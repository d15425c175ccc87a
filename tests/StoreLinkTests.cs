/*
 * Checks that MarketBridge builds the store page, the Russian-localised page, the in-app store
 * link and the icon address from one app id on three platforms.
 */
using PromoPlugin;
using UnityEngine;
using Xunit;

/// <summary>
/// xUnit runs one collection's tests one at a time, so other tests cannot change the Application
/// settings mid-test.
/// </summary>
[Collection("engine statics")]
public class StoreLinkTests
{
	[Theory]
	[InlineData(RuntimePlatform.Android, "https://play.google.com/store/apps/details?id=app.one", "https://play.google.com/store/apps/details?id=app.one&hl=ru", "market://details?id=app.one", "http://cdn/icon.png")]
	[InlineData(RuntimePlatform.IPhonePlayer, "https://itunes.apple.com/app/app.one", "https://itunes.apple.com/ru/app/app.one", "itms-apps://itunes.apple.com/app/app.one", "//cdn/icon.png")]
	[InlineData(RuntimePlatform.WSAPlayer, "https://www.microsoft.com/store/phoneappid/app.one", "https://www.microsoft.com/ru/store/phoneappid/app.one", "ms-windows-store:navigate?appid=app.one", "http://cdn/icon.png")]
	public void EachPlatformBuildsItsStoreLinks(RuntimePlatform platform, string page, string localisedPage, string appLink, string iconUrl)
	{
		Application.platform = platform;
		Application.systemLanguage = SystemLanguage.Russian;
		Assert.Equal(page, MarketBridge.GetMarketURL("app.one", false));
		// Passing true adds the language code "ru", at a different place in each platform's link.
		Assert.Equal(localisedPage, MarketBridge.GetMarketURL("app.one", true));
		Assert.Equal(appLink, MarketBridge.GetAppMarketURL("app.one"));
		// The expected icon address gains "http:" on every platform except iPhone, which keeps
		// "//cdn/icon.png".
		Assert.Equal(iconUrl, MarketBridge.FormatIconURL("//cdn/icon.png"));
	}
}
