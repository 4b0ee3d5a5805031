/*
 * Runs the garage scene's panels. At Start it hides every listed panel and shows the garage panel,
 * and it turns button clicks into car-switch and start-game events. It also listens for a failed
 * purchase and spawns one add-cash pop-up under the root panel. Confirm or cancel either reopens
 * the add-cash panel or allows the next pop-up. Subscriptions follow OnEnable and OnDisable.
 */
using UnityEngine;
using Assets.Source.Utilities;
using System.Collections.Generic;
using Assets.Source.UI.Base;
using Assets.Source.DataControl.UI;
using Assets.Source.GarageSystem;
using Assets.Source.UI.Components;

namespace Assets.Source.UI.Master
{
	public class UiMaster : MonoBehaviour, IMessaging
	{
		public static event onCar onCarSwitch;
		public static event onStart onStartGame;

		public GameObject rootPanel;

		public GameObject garagePanel;
		public List<BasePanel> panels;

		/// <summary>
		/// Set when a pop-up is spawned and cleared by confirm or cancel, so further purchase
		/// failures spawn no more pop-ups while one is open.
		/// </summary>
		private bool _wasPopUpPanelSpawned;

		public void OnEnable()
		{
			subscribe();
		}

		public void OnDisable()
		{
			unsubscribe();
		}

		public void Awake()
		{
			initializeObjects();
		}

		public void Start()
		{
			loadPanels();
		}

		private void initializeObjects()
		{
			if (panels.Count == 0)
			{
				Debug.LogError("Panels are null");
			}
		}

		private void loadPanels()
		{
			panels.ForEach((BasePanel p) =>
			{
				p.gameObject.SetActive(false);
			});

			// Shown after the loop, so it stays active even if it is also in the list.
			garagePanel.SetActive(true);
		}

		private void spawnPopUpPanel(object info)
		{
			if (!_wasPopUpPanelSpawned)
			{
				_wasPopUpPanelSpawned = true;
				GameObject _toSpawn = UiDataContainer.instance.popUpAddCashPanel;
				Vector3 pos = new Vector3();
				Quaternion rot = Quaternion.identity;

				GameObject _spawned = Instantiate(_toSpawn, pos, rot);
				_spawned.name = _toSpawn.name;
				// Passing false keeps the prefab's local layout instead of preserving its world
				// position under the new parent.
				_spawned.GetComponent<RectTransform>().SetParent(rootPanel.transform, false);
				PopUpAddCash popUp = _spawned.GetComponent<PopUpAddCash>();
				popUp.setPanelData(info);
			}
		}

		private void openAddCashPanel(object val)
		{
			// Activates every AddCashPanel in the list, not just the first.
			foreach (BasePanel panel in panels)
			{
				if (panel is AddCashPanel)
				{
					if (!panel.gameObject.activeSelf)
					{
						panel.gameObject.SetActive(true);
					}
				}
			}
		}

		private void resetPopUpPanelSpawnCondition(object val)
		{
			_wasPopUpPanelSpawned = false;
		}

		public void switchCar(int dir)
		{
			// dir is passed through unchanged; the listeners decide what it means.
			if(onCarSwitch != null)
			{
				onCarSwitch(dir);
			}
			else
			{
				Debug.LogWarning("No listeners found for event 'onCarSwitch'");
			}
		}

		public void startGame()
		{
			if(onStartGame != null)
			{
				onStartGame();
			}
			else
			{
				Debug.LogWarning("No listeners found for event 'onStartGame'");
			}
		}

		public void subscribe()
		{
			GarageMerchant.onPurchaseFailed += spawnPopUpPanel;
			ConfirmButton.onConfirmAddCash += openAddCashPanel;
			ConfirmButton.onConfirmAddCash += resetPopUpPanelSpawnCondition;
			CancelButton.onCancelClose += resetPopUpPanelSpawnCondition;
		}

		public void unsubscribe()
		{
			GarageMerchant.onPurchaseFailed -= spawnPopUpPanel;
			ConfirmButton.onConfirmAddCash -= openAddCashPanel;
			ConfirmButton.onConfirmAddCash -= resetPopUpPanelSpawnCondition;
			CancelButton.onCancelClose -= resetPopUpPanelSpawnCondition;
		}
	}
}
