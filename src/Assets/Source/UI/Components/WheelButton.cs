/*
 * Wheel counterpart of the upgrade button: it logs missing lock and image references, keeps its
 * selection data and plays a click sound on press. Selections are raised through a static event
 * shared by all wheel buttons.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Source.UI.Components
{
	public class WheelButton : Base.BaseSlotButton
	{
		public GameObject lockImage;
		public Image mainImage;
		public Image overlayImage;

		public static event Base.onButton onWheelSelect;

		public override void initializeButton(object initData)
		{
			if (lockImage == null)
			{
				Debug.LogError("Lock image is null");
			}

			if (mainImage == null)
			{
				Debug.LogError("Main image is null");
			}

			if (overlayImage == null)
			{
				Debug.LogError("Overlay image is null");
			}

			selectionData = initData;
			GetComponent<Button>().onClick.AddListener(() =>
			{
				Audio.Components.AudioObject.instance.playClickSound();
			});
		}

		protected override void sendSelectionData(object param)
		{
			// With no subscriber the selection is dropped and only a warning is logged.
			if(onWheelSelect != null)
			{
				onWheelSelect(param);
			}
			else
			{
				Debug.LogWarning("No Listeners found for event 'onWheelSelect'");
			}
		}
	}
}
