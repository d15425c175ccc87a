using UnityEngine;

/// <summary>
/// Plays sounds while sounds are on and music streams while music is on (GameSettings).
/// </summary>
public static class AudioController
{
	/// <summary>
	/// Plays Resources/Sounds/name and returns its length in seconds, which callers wait on; the
	/// length is returned even while sounds are off, and 0 when there is no such clip.
	/// </summary>
	public static float PlaySound(string name)
	{
		AudioClip clip = Resources.Load("Sounds/" + name) as AudioClip;

		if (clip == null)
			return 0f;

		if (GameSettings.IsSoundsEnabled())
			AudioSource.PlayClipAtPoint(clip, Vector3.zero);

		return clip.length;
	}

	public static void PlaySound(AudioClip clip, Vector3 position)
	{
		if (GameSettings.IsSoundsEnabled())
			AudioSource.PlayClipAtPoint(clip, position);
	}

	public static void PlayStream(AudioSource source, AudioClip clip, bool loop)
	{
		source.clip = clip;
		source.loop = loop;

		if (GameSettings.IsMusicEnabled())
			source.Play();
	}
}
