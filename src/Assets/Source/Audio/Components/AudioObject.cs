/*
 * Plays looping background music and short effect clips, with volumes read from
 * SettingsDataContainer, through one static instance kept across scene loads.
 */
using Assets.Source.DataControl.SettingsData;
using Assets.Source.Utilities;
using UnityEngine;

namespace Assets.Source.Audio.Components
{
	public class AudioObject : MonoBehaviour, ISingleton
	{
		public static AudioObject instance;

		public AudioClip clickSound;
		public AudioClip upgradeSound;
		public AudioClip purchaseSound;
		public AudioClip music;

		private AudioSource _effectsSource;
		private AudioSource _musicSource;

		public void Awake()
		{
			singleton();

			// Two separate sources let a one-shot effect play over the looping music without
			// changing the music's volume.
			if (instance == this)
			{
				_effectsSource = gameObject.AddComponent<AudioSource>();
				_musicSource = gameObject.AddComponent<AudioSource>();
			}
		}

		public void Start()
		{
			_musicSource.clip = music;
			_musicSource.loop = true;
			_musicSource.volume = SettingsDataContainer.instance.musicVolume;
			_musicSource.Play();
		}

		/// <summary>
		/// Volume is copied every frame, so a new musicVolume in settings is heard on the next
		/// frame.
		/// </summary>
		public void Update()
		{
			_musicSource.volume = SettingsDataContainer.instance.musicVolume;
		}

		public void playClickSound()
		{
			playSound(clickSound);
		}

		public void playUpgradeSound()
		{
			playSound(upgradeSound);
		}

		public void playPurchaseSound()
		{
			playSound(purchaseSound);
		}

		private void playSound(AudioClip clip)
		{
			// PlayOneShot lets effects overlap on the same source, each scaled by the current
			// effects volume.
			_effectsSource.PlayOneShot(clip, SettingsDataContainer.instance.soundEffectsVolume);
		}

		public void singleton()
		{
			// The first instance wins; a later copy removes its whole object at once, taking its
			// other components with it.
			if (instance != null)
			{
				DestroyImmediate(this.gameObject);
				return;
			}

			instance = this;
			DontDestroyOnLoad(this.gameObject);
		}
	}
}
