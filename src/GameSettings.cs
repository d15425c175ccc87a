/*
 * Reads and writes three on/off switches in PlayerPrefs, and any key that was never set reads as
 * on.
 */
using UnityEngine;

/// <summary>
/// Music, sounds and vibration switches, kept in PlayerPrefs (1 on, 0 off); all on by default.
/// </summary>
public static class GameSettings
{
	const string MUSIC_KEY = "music_enabled";
	const string SOUNDS_KEY = "sounds_enabled";
	const string VIBRO_KEY = "vibro_enabled";

	public static bool IsMusicEnabled()
	{
		// Any stored value other than 1 counts as off.
		return PlayerPrefs.GetInt(MUSIC_KEY, 1) == 1;
	}

	public static bool IsSoundsEnabled()
	{
		return PlayerPrefs.GetInt(SOUNDS_KEY, 1) == 1;
	}

	public static bool IsVibroEnabled()
	{
		return PlayerPrefs.GetInt(VIBRO_KEY, 1) == 1;
	}

	public static void EnableMusic(bool param)
	{
		SetEnabled(MUSIC_KEY, param);
	}

	public static void EnableSounds(bool param)
	{
		SetEnabled(SOUNDS_KEY, param);
	}

	public static void EnableVibro(bool param)
	{
		SetEnabled(VIBRO_KEY, param);
	}

	static void SetEnabled(string key, bool param)
	{
		PlayerPrefs.SetInt(key, param ? 1 : 0);
		// Writes the prefs to storage at once, so the switch survives the app being killed.
		PlayerPrefs.Save();
	}
}
