/*
 * Tests the main menu: toggles, the promo panel, store pages and entrance animations. Some tests
 * run the example process against a store server that is started once per test class. Others drive
 * Host in this process and undo every static and environment change in finally blocks. A URL on a
 * free port where nothing listens gives the offline case.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using PromoPlugin;
using UnityEngine;
using Xunit;

/// <summary>The store server of stubs/StoreServer, from its built dll, on a free loopback port.</summary>
public sealed class StoreServerFixture : IDisposable
{
	public readonly string Url;
	readonly Process server;

	/// <summary>
	/// Derives the server dll path by swapping tests/bin for stubs/StoreServer/bin in the test
	/// output directory, starts it on a free port, and waits up to 10 s for its first stdout line.
	/// </summary>
	public StoreServerFixture()
	{
		int port = FreePort();
		Url = "http://127.0.0.1:" + port;
		string dll = AppContext.BaseDirectory.Replace(Path.Combine("tests", "bin"), Path.Combine("stubs", "StoreServer", "bin")) + "StoreServer.dll";
		var ready = new ManualResetEventSlim();
		server = Process.Start(new ProcessStartInfo("dotnet", dll + " " + port) { RedirectStandardOutput = true, UseShellExecute = false });
		// Any output line counts as the ready signal.
		server.OutputDataReceived += (s, e) => ready.Set();
		server.BeginOutputReadLine();
		if (!ready.Wait(10000)) throw new Exception("the store server did not start");
	}

	public static int FreePort()
	{
		// Port 0 lets the OS choose a free port, which is read back and released for the server or
		// a test to bind.
		var l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return port;
	}

	public void Dispose()
	{
		server.Kill();
		server.Dispose();
	}
}

/// <summary>
/// Shares an xUnit collection with the other tests that touch Host and engine statics, so they
/// never run in parallel.
/// </summary>
[Collection("engine statics")]
public class MenuTests : IClassFixture<StoreServerFixture>
{
	readonly string store;

	public MenuTests(StoreServerFixture server) { store = server.Url; }

	/// <summary>In this process, with these prefs: what a sound and the clock's stream print, and how long the sound is waited on.</summary>
	static string Play(string prefs, out float waited)
	{
		var log = new StringWriter();
		Environment.SetEnvironmentVariable("PREFS_FILE", prefs);
		Host.Reset();
		Host.Output = log;
		// The finally restores console output, clears PREFS_FILE and resets the host even when
		// playback throws, so later tests start clean.
		try
		{
			waited = AudioController.PlaySound("dp - Well done");
			AudioController.PlayStream(new GameObject("Clock").AddComponent<AudioSource>(), new AudioClip("clock", 1f), true);
		}
		finally
		{
			Host.Output = Console.Out;
			Environment.SetEnvironmentVariable("PREFS_FILE", null);
			Host.Reset();
		}
		return log.ToString();
	}

	[Fact]
	public void TogglesSwitchSettingsThatAreKeptAndHeeded()
	{
		string prefs = Path.GetTempFileName();
		// Tapping each toggle once turns music, sounds and vibration off in the shared prefs file,
		// so Play then prints nothing.
		Example.Run("MainMenu", "call MusicToggle OnPointerDown;call SoundsToggle OnPointerDown;call VibroToggle OnPointerDown", prefs);
		Assert.Equal("", Play(prefs, out float silent));
		// The second run reads the kept prefs: all three toggles start dimmed to alpha 0.5, music
		// and sounds are tapped back on, and after a second only vibration is still dimmed.
		string next = Example.Run("MainMenu", "show Toggles;call MusicToggle OnPointerDown;call SoundsToggle OnPointerDown;wait 1;show Toggles", prefs);
		Assert.Contains("  MusicToggle (3.8, 4) sprite=music_toggle alpha=0.5\n  SoundsToggle (5, 4) sprite=sounds_toggle alpha=0.5\n"
			+ "  VibroToggle (6.2, 4) sprite=vibro_toggle alpha=0.5\n", next);
		Assert.Contains("  MusicToggle (3.8, 4) sprite=music_toggle\n  SoundsToggle (5, 4) sprite=sounds_toggle\n"
			+ "  VibroToggle (6.2, 4) sprite=vibro_toggle alpha=0.5\n", next);
		Assert.Equal("sound: dp - Well done\nsound: clock (loop)\n", Play(prefs, out float heard));
		// Muting does not change how long PlaySound says the sound is waited on.
		Assert.True(silent > 0 && silent == heard);
	}

	[Fact]
	public void PromoAnnouncesEachAppOfTheSettingsAndThePublisherButtonOpensItsSearch()
	{
		// Online the publisher button is pressed after the panel shows; offline STORE_URL names a
		// port with no server, so no icon can be fetched.
		string online = Example.Run("MainMenu", "wait 1;show PromoPanel;call PublisherButton Action", storeUrl: store);
		string offline = Example.Run("MainMenu", "wait 1", storeUrl: "http://127.0.0.1:" + StoreServerFixture.FreePort());
		string[] apps = { "com.alratec.supermarket", "com.psvn.doors100", "com.psvn.traumatologist" };
		// Splitting on the marker gives one more piece than there are announcements, hence the
		// minus one: each run announces exactly three apps.
		Assert.Equal(3, online.Split("promo: ").Length - 1);
		Assert.Equal(3, offline.Split("promo: ").Length - 1);
		foreach (string app in apps)
		{
			// Names are empty in both runs; an icon, 128x128, is loaded only online.
			Assert.Contains("promo: " + app + " name= icon=128x128\n", online);
			Assert.Contains("promo: " + app + " name= icon=none\n", offline);
		}
		// Fitted to 315, its max_size.y, and moved that far down.
		Assert.Contains("PromoPanel (-7, -3.15)\n", online);
		Assert.Contains("url: market://search?q=pub:Sample+Kids+Studio\nanalytics: OpenPub Sample+Kids+Studio\n", online);
	}

	[Fact]
	public void SettingsWithoutAppsOrAccountKeepTheDefaults()
	{
		// With platform IPhonePlayer the apps announced are exactly PrimarySettings.primary_set,
		// and the publisher search uses the default account.
		string ios = Example.Run("MainMenu platform=IPhonePlayer", "wait 1.5;call PublisherButton Action", storeUrl: store);
		Assert.Equal(PrimarySettings.primary_set.Count, ios.Split("promo: ").Length - 1);
		foreach (PackageInfo app in PrimarySettings.primary_set)
			Assert.Contains("promo: " + app.app_bundle + " name= icon=128x128\n", ios);
		Assert.Contains("url: market://search?q=pub:Sample+Play+Studio\n", ios);
	}

	[Theory]
	[InlineData(RuntimePlatform.Android, "com.psvn.doors100", "100 Doors", "128x128")]
	[InlineData(RuntimePlatform.IPhonePlayer, "com.psvn.doors100", "100 Doors", "128x128")]
	[InlineData(RuntimePlatform.WSAPlayer, "com.psvn.doors100", "100 Doors", "128x128")]
	[InlineData(RuntimePlatform.Android, "com.sample.nomarkers", "", "none")]
	[InlineData(RuntimePlatform.IPhonePlayer, "com.sample.nomarkers", "", "none")]
	public void StorePagesGiveNameAndIconBetweenThePlatformsMarkers(RuntimePlatform platform, string alias, string name, string icon)
	{
		// Each case fetches one store page through MarketBridge with announcing off and app names
		// requested; a page without the platform's markers yields an empty name and no icon.
		PackageData got = null;
		Host.Reset();
		Application.platform = platform;
		Environment.SetEnvironmentVariable("STORE_URL", store);
		// receive_app_name is a static, so it is set here and cleared in the finally.
		PrimarySettings.receive_app_name = true;
		try
		{
			var bridge = new GameObject("Promo").AddComponent<MarketBridge>();
			bridge.StartCoroutine(bridge.GetPackageDataOneShot(new PackageInfo(alias, alias), d => got = d, announce: false));
			Host.Run(0.1f);
		}
		finally
		{
			PrimarySettings.receive_app_name = false;
			Environment.SetEnvironmentVariable("STORE_URL", null);
			Host.Reset();
		}
		Assert.Equal(name, got.app_name);
		Assert.Equal(icon, got.app_icon == null ? "none" : got.app_icon.width + "x" + got.app_icon.height);
	}

	[Fact]
	public void EntrancesWaitTheirDelayThenSlideOrScaleIn()
	{
		// At 0.4 s the publisher button is still 2 units below its end point and the toggles are
		// at scale 0; by 1.1 s the button has slid up to y -4 and the toggles are at full scale.
		string o = Example.Run("MainMenu", "wait 0.4;show PublisherButton;show Toggles;wait 0.7;show PublisherButton;show Toggles");
		Assert.Contains("PublisherButton (7, -6) sprite=more_games\n", o);
		Assert.Contains("Toggles (5, 4) scale=0\n", o);
		Assert.Contains("PublisherButton (7, -4) sprite=more_games\n", o);
		Assert.Contains("Toggles (5, 4)\n", o);
	}
}
