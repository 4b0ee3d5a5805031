/*
 * Closes a pop-up on click: it plays the click sound, raises onCancelClose with a null argument,
 * then destroys popUpPanel.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Source.UI.Components
{
	public class CancelButton : MonoBehaviour
	{
		public GameObject popUpPanel;

		public static event onCancel onCancelClose;

		public void Awake()
		{
			GetComponent<Button>().onClick.AddListener(cancel);
		}

		private void cancel()
		{
			Audio.Components.AudioObject.instance.playClickSound();

			if (onCancelClose != null)
			{
				onCancelClose(null);
			}
			else
			{
				Debug.LogWarning("No listeners found for event 'onCancelClose'");
			}

			// The panel is destroyed after the event has run, whether or not anyone listened.
			Destroy(popUpPanel);
		}
	}
}
