/*
 * A slot button for one kind of upgrade: it checks its image and price references, stores the data
 * it was given and plays a click sound when pressed. Selections are raised through a static event
 * shared by every upgrade button.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Source.UI.Components
{
	public class UpgradeButton : Base.BaseSlotButton
	{
		public enum UPGRADE_TYPE
		{
			SPEED,
			HANDLING,
			BRAKING
		}

		public UPGRADE_TYPE upgradeType;

		public Image mainImage;
		public Image overlayImage;
		public Image upgradeFullImage;
		public Text upgradePrice;

		public static event Base.onButton onUpgradeSelect;

		/// <summary>
		/// Missing references are only logged, so setup still stores initData and wires the click
		/// sound.
		/// </summary>
		public override void initializeButton(object initData)
		{
			if (mainImage == null)
			{
				Debug.LogError("Main image is null");
			}
			if (overlayImage == null)
			{
				Debug.LogError("Overlay image is null");
			}

			if (upgradeFullImage == null)
			{
				Debug.LogError("Upgrade is full image is null");
			}

			if (upgradePrice == null)
			{
				Debug.LogError("Upgrade price text is null");
			}

			selectionData = initData;
			GetComponent<Button>().onClick.AddListener(() =>
			{
				Audio.Components.AudioObject.instance.playClickSound();
			});
		}

		protected override void sendSelectionData(object param)
		{
			// The event is static, so every subscriber hears selections from any upgrade button
			// instance.
			if (onUpgradeSelect != null)
			{
				onUpgradeSelect(param);
			}
			else
			{
				Debug.LogWarning("No Listeners found for event 'onUpgradeSelect'");
			}
		}

		protected override void sendSelectionData(object[] args)
		{
			
		}

		/// <summary>
		/// Stores only the array form; this overload adds no reference checks and no click
		/// listener.
		/// </summary>
		public override void initializeButton(object[] initDatas)
		{
			selectionDatas = initDatas;
		}
	}
}
