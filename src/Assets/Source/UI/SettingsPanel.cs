/*
 * Shows and edits the values held by SettingsDataContainer. Start hides the panel and applies the
 * stored quality level; Update copies the input type and quality names into the button texts every
 * frame and sets both fill images to the current volumes. The button handlers write to the
 * container directly: volume steps of soundIncrementValue, quality cycling up to HIGH then back to
 * LOW, and toggling between TILT and BUTTONS.
 */
using Assets.Source.DataControl.SettingsData;
using Assets.Source.UI.Base;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Source.UI
{
    /// <summary>
    /// This class controls the settings panel.
    /// </summary>
    public class SettingsPanel : BasePanel
    {
        //button mouse down increments/decrements volume levels, one button increments one level
        public Image musicLevelFillImage;
        public Image soundLevelFillImage;

        public Text controlsButtonText;
        public Text qualityButtonText; 

        public float soundIncrementValue = 0.1f;
        private float currentMusicVolume;
        private float currentSoundFxVolume;


        public void Start()
        {
            if (gameObject.activeSelf)
            {
                gameObject.SetActive(false);
            }
            SettingsDataContainer.instance.applyQuality(SettingsDataContainer.instance.QualityLevel);
        }


        public void Update()
        {
            controlsButtonText.text = SettingsDataContainer.instance.inputType.ToString();
            qualityButtonText.text = SettingsDataContainer.instance.QualityLevel.ToString();

            // These cached copies are what the rise and lower guards test, so the guards see the
            // volumes as of this frame's Update.
            currentMusicVolume = SettingsDataContainer.instance.musicVolume;
            currentSoundFxVolume = SettingsDataContainer.instance.soundEffectsVolume;

            if (soundLevelFillImage.fillAmount != currentSoundFxVolume)
            {
                soundLevelFillImage.fillAmount = currentSoundFxVolume;
            }

            if (musicLevelFillImage.fillAmount != currentMusicVolume)
            {
                musicLevelFillImage.fillAmount = currentMusicVolume;
            }
        }

        public void switchQuality()
        {
            // Each press moves to the next enum value; from HIGH it wraps to LOW.
            if (SettingsDataContainer.instance.QualityLevel != SettingsDataContainer.QUALITY_LEVEL.HIGH)
            {
                SettingsDataContainer.instance.QualityLevel++;
            }
            else
            {
                SettingsDataContainer.instance.QualityLevel = SettingsDataContainer.QUALITY_LEVEL.LOW;
            }
        }

        public void SoundFxRise()
        {
            // Rising adds a full step whenever the cached volume is below 1; no clamp is applied
            // on this path.
            if (currentSoundFxVolume < 1)
            {
                SettingsDataContainer.instance.soundEffectsVolume += soundIncrementValue;
            }
        }

        public void SoundFxLower()
        {
            if (currentSoundFxVolume > 0)
            {
                // Mathf.Max stops at zero: 0.05 minus a 0.1 step gives 0, not -0.05.
                SettingsDataContainer.instance.soundEffectsVolume = Mathf.Max(0f, SettingsDataContainer.instance.soundEffectsVolume - soundIncrementValue);
            }
        }

        public void MusicRise()
        {
            if (currentMusicVolume < 1)
            {
                SettingsDataContainer.instance.musicVolume += soundIncrementValue;
            }
        }

        public void MusicLower()
        {
            if (currentMusicVolume > 0)
            {
                SettingsDataContainer.instance.musicVolume = Mathf.Max(0f, SettingsDataContainer.instance.musicVolume - soundIncrementValue);
            }
        }

        public void switchControl()
        {
            // An inputType other than TILT or BUTTONS is left unchanged.
            if (SettingsDataContainer.instance.inputType == SettingsDataContainer.INPUT_TYPE.TILT)
            {
                SettingsDataContainer.instance.inputType = SettingsDataContainer.INPUT_TYPE.BUTTONS;
            }
            else if (SettingsDataContainer.instance.inputType == SettingsDataContainer.INPUT_TYPE.BUTTONS)
            {
                SettingsDataContainer.instance.inputType = SettingsDataContainer.INPUT_TYPE.TILT;
            }
        }
    }
}
