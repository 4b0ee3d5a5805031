/*
 * Keeps the garage control buttons and panels matched to the garage state. Every fifth frame
 * Update reads the current car's lock state and the selected wheel and paint prices. It then shows
 * play or buy, enables the previous and next car buttons by position in the car list, and toggles
 * the navigation and unlock panels. The first step caches the unlock flag and the last two read
 * it, so the order of calls matters.
 */
using UnityEngine;
using Assets.Source.GarageSystem;
using UnityEngine.UI;

namespace Assets.Source.UI
{
	public class ControlPanel : Base.BasePanel
	{
		public Color availableColor = Color.yellow;
		public Color unavailableColor = Color.gray;

		public Button playButton;
		public Button buyButton;
		public Image playButtonImage;
		public Image prevCarButtonImage;
		public Image nextCarButtonImage;
		public Button prevCarButton;
		public Button nextCarButton;

		public GameObject navigationPanel;
		public GameObject unlockPanel;

		/// <summary>
		/// Frame throttle: the refresh in Update runs once every counterMax frames.
		/// </summary>
		private int counterMax = 5;
		private ushort wheelPrice;
		private ushort paintPrice;
		private int counter;

		private bool _isCarUnlocked;

		public void Start()
		{
			initializePanel();
		}

		public void Update()
		{
			counter--;
			if (counter <= 0)
			{
				updatePlayAndBuyButtons();
				colorizeCarSwitchButtons();
				updateNavigationPanelVisibility();
				updateCarUnlockPanelVisibility();
				counter = counterMax;
			}
		}

		/// <summary>
		/// Outcomes: an unlocked car with any nonzero wheel or paint price shows buy only. An
		/// unlocked car with both prices at zero shows play only. A locked car ends with both
		/// hidden, because play is first turned on and then turned off again by the final block.
		/// </summary>
		private void updatePlayAndBuyButtons()
		{
			_isCarUnlocked = GarageMaster.instance.isCurrentCarUnlocked;

			wheelPrice = GarageMaster.instance.selectedWheelPrice;
			paintPrice = GarageMaster.instance.selectedPaintPrice;

			if (_isCarUnlocked)
			{
				if (wheelPrice > 0 || paintPrice > 0)
				{
					if (playButton.gameObject.activeSelf)
					{
						playButton.gameObject.SetActive(false);
					}
					if (!buyButton.gameObject.activeSelf)
					{
						buyButton.gameObject.SetActive(true);
					}
				}
				else
				{
					if (buyButton.gameObject.activeSelf)
					{
						buyButton.gameObject.SetActive(false);
					}
					if (!playButton.gameObject.activeSelf)
					{
						playButton.gameObject.SetActive(true);
					}
				}
			}
			else
			{
				if (buyButton.gameObject.activeSelf)
				{
					buyButton.gameObject.SetActive(false);
				}

				if (!playButton.gameObject.activeSelf)
				{
					playButton.gameObject.SetActive(true);
				}
			}

			if (playButton.gameObject.activeSelf)
			{
				if (_isCarUnlocked)
				{
					playButton.interactable = _isCarUnlocked;
				}
				else
				{
					playButton.gameObject.SetActive(false);
				}
			}
		}

		private void colorizeCarSwitchButtons()
		{
			// At index 0 previous is disabled and at the last index next is disabled; with a
			// single car, both are disabled.
			bool isPrev = GarageMaster.instance.carSelectionIndex == 0;
			bool isNext = GarageMaster.instance.carSelectionIndex == GarageMaster.instance.garageCars.Count - 1;

			prevCarButton.interactable = !isPrev;
			nextCarButton.interactable = !isNext;
		}

		private void updateNavigationPanelVisibility()
		{
			if (navigationPanel.activeSelf != _isCarUnlocked)
			{
				navigationPanel.SetActive(_isCarUnlocked);
			}
		}

		private void updateCarUnlockPanelVisibility()
		{
			// The inverse of the navigation panel: shown only while the current car is locked.
			if(unlockPanel.activeSelf != !_isCarUnlocked)
			{
				unlockPanel.SetActive(!_isCarUnlocked);
			}
		}

		/// <summary>
		/// Only checks and logs missing inspector references; it assigns nothing.
		/// </summary>
		public override void initializePanel()
		{
			if (playButton == null)
			{
				Debug.LogError("Play button is null");
			}

			if (buyButton == null)
			{
				Debug.LogError("Buy button is null");
			}

			if (prevCarButtonImage == null)
			{
				Debug.LogError("Previous car button image is null");
			}

			if (nextCarButtonImage == null)
			{
				Debug.LogError("Next car button image is null");
			}

			if (prevCarButton == null)
			{
				Debug.LogError("Previous car button is null");
			}

			if (nextCarButton == null)
			{
				Debug.LogError("Next car button is null");
			}

			if (playButtonImage == null)
			{
				Debug.LogError("Play button image is null");
			}

			if (navigationPanel == null)
			{
				Debug.LogError("Navigation panel is null");
			}

			if (unlockPanel == null)
			{
				Debug.LogError("Unlock panel is null");
			}
		}
	}
}
