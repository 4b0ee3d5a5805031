/*
 * Confirms the add-cash pop-up on click: it plays the click sound, raises onConfirmAddCash with
 * null, then destroys popUpPanel even when no one listened.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Source.UI.Components
{
	public class ConfirmButton : MonoBehaviour
	{
		public GameObject popUpPanel;

		public static event onConfirm onConfirmAddCash;

		public void Awake()
		{
			GetComponent<Button>().onClick.AddListener(confirm);
		}

		private void confirm()
		{
			Audio.Components.AudioObject.instance.playClickSound();

			if (onConfirmAddCash != null)
			{
				onConfirmAddCash(null);
			}
			else
			{
				Debug.LogWarning("No listeners found for event 'onConfirmAddCash'");
			}

			Destroy(popUpPanel);
		}
	}
}
