/*
 * Holds input, quality, audio and control settings through a static instance kept across scene
 * loads; none of it is saved.
 */
using Assets.Source.InputControl.Components;
using Assets.Source.Utilities;
using UnityEngine;

namespace Assets.Source.DataControl.SettingsData
{
	public class SettingsDataContainer : MonoBehaviour, ISingleton
	{
		public enum INPUT_TYPE { TILT, BUTTONS }
		public enum QUALITY_LEVEL { LOW, MEDIUM, HIGH }

		public static SettingsDataContainer instance;

		public INPUT_TYPE inputType = INPUT_TYPE.BUTTONS;

		/// <summary>
		/// The setter applies the level at once; the MEDIUM default of the backing field is not
		/// applied until something sets the property.
		/// </summary>
		public QUALITY_LEVEL QualityLevel { get { return _qualityLevel; } set { _qualityLevel = value; applyQuality(value); } }

		[Header("Audio")]
		public float musicVolume = 0.5f;
		public float soundEffectsVolume = 0.5f;

		[Header("Controls")]
		public float buttonsSensitivity = 1.5f;
		public float tiltDelay = 0.2f;
		public AccelerometerControls accelerometerControls;
		public ButtonsControls buttonsControls;

		private QUALITY_LEVEL _qualityLevel = QUALITY_LEVEL.MEDIUM;

		public void Awake()
		{
			singleton();
		}

		public void applyQuality(QUALITY_LEVEL level)
		{
			// The enum value is the quality level index, so LOW, MEDIUM and HIGH map to 0, 1 and
			// 2; true also applies the expensive changes at once.
			QualitySettings.SetQualityLevel((int)level, true);
		}

		public void singleton()
		{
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
