/*
 * Turns a buy click into an onBuyClicked event. The event carries a two-element array: the
 * selected item's specs and its price, both read from GarageMaster and CarsResourcesContainer when
 * the click happens.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Source.GarageSystem;
using Assets.Source.DataControl.VehiclesData;

namespace Assets.Source.UI.Components
{
	public class BuyButton : MonoBehaviour
	{
		public static event onPurchase onBuyClicked;

		public void Awake()
		{
			GetComponent<Button>().onClick.AddListener(sendBuyRequest);
		}

		private void sendBuyRequest()
		{
			object[] args;

			// While the selected wheel pack is locked, the purchase is the wheels; otherwise it is
			// the paint.
			if (!GarageMaster.instance.isCurrentWheelPackUnlocked)
			{
				args = new object[]
				{
					CarsResourcesContainer.instance.wheelsDataSlots[GarageMaster.instance.wheelsSelectionIndex].wheelSpecs,
					GarageMaster.instance.selectedWheelPrice
				};
			}
			else
			{
				args = new object[]
				{
					CarsResourcesContainer.instance.paintDataSlots[GarageMaster.instance.paintSelectionIndex].paintSpecs,
					GarageMaster.instance.selectedPaintPrice
				};
			}

			// With no subscriber, the click only logs a warning.
			if (onBuyClicked != null)
			{
				onBuyClicked(args);
			}
			else
			{
				Debug.LogWarning("No listeners found for event 'onBuyClicked'");
			}
		}
	}
}
