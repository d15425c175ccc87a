/*
 * Links one toggle button to the music, sound or vibration setting picked by ToggleType. On enable
 * it shows the stored value, and each change writes the new value back. The toggle state is the
 * inverse of the setting.
 */
using UnityEngine;
using DG.Tweening;

public class AudioToggle : ToggleButton
{
	public Toggles ToggleType;

	public enum Toggles
	{
		Music,
		Sounds,
		Vibro
	}
	void OnEnable()
	{
		SetValues ();
	}

	void SetValues()
	{
		bool param = false;
		switch (ToggleType)
		{
		case Toggles.Music:
			param = !GameSettings.IsMusicEnabled();
			break;
		case Toggles.Sounds:
			param = !GameSettings.IsSoundsEnabled();
			break;
		case Toggles.Vibro:
			param = !GameSettings.IsVibroEnabled();
			break;
		}
		// An "on" toggle means the setting is disabled. The same inversion is undone in
		// OnValueChanged.
		SetToggle (param);
	}

	protected override void OnValueChanged (bool param)
	{
		switch (ToggleType)
		{
		case Toggles.Music:
			GameSettings.EnableMusic(!param);
			break;
		case Toggles.Sounds:
			GameSettings.EnableSounds(!param);
			break;
		case Toggles.Vibro:
			GameSettings.EnableVibro(!param);
			break;
		}
	}
}
