/*
 * Paint slot button. initializeButton stores the paint data, the base click listener sends it, and
 * sendSelectionData raises onPaintSelect with it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Source.UI.Components
{
	public class PaintButton : Base.BaseSlotButton
	{
		public GameObject lockImage;
		public Image paintImage;

		public static event Base.onButton onPaintSelect;

		/// <summary>
		/// Missing images are only logged, and setup carries on.
		/// </summary>
		public override void initializeButton(object initData)
		{
			if (lockImage == null)
			{
				Debug.LogError("Lock image is null");
			}

			if (paintImage == null)
			{
				Debug.LogError("Paint image is null");
			}

			// The base Awake listener reads this field on each click, so this is what the click
			// sends.
			selectionData = initData;
			GetComponent<Button>().onClick.AddListener(() =>
			{
				Audio.Components.AudioObject.instance.playClickSound();
			});
		}

		protected override void sendSelectionData(object param)
		{
			if (onPaintSelect != null)
			{
				onPaintSelect(param);
			}
			else
			{
				Debug.LogWarning("No listeners found for event 'onPaintSelect'");
			}
		}
	}
}
