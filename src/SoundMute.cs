using UnityEngine;

/// <summary>
/// звук
/// </summary>
public class SoundMute : MonoBehaviour
{
	public bool manualVolume;
	public bool depo;

	private AudioSource source;

	/// <summary>
	/// Caches this object's AudioSource, which Update uses every frame.
	/// </summary>
	void Start()
	{
		source = GetComponent<AudioSource>();
	}

	private void Update()
	{
		if (!manualVolume)
		{
			source.volume = UserSettings.SoundVolume;
		}

		if (!depo)
		{
			if (NGameMenu.Instance != null)
			{
				if (NGameMenu.Instance.State == NGameMenu.NGameMenuState.InGame)
				{
					source.mute = false;
				}
				else
				{
					source.mute = true;
				}
			}

			// Checked last, so disabled sound mutes even in the InGame state.
			if (!UserSettings.SoundEnabled)
			{
				source.mute = true;
			}
		}
	}
}
