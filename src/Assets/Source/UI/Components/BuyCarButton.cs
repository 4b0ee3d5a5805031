/*
 * On click, raises onBuyCarClick with the selected car's data slot and its price, looked up by the
 * garage's current car index. With no listener, it only logs a warning.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Source.GarageSystem;
using Assets.Source.DataControl.VehiclesData;

namespace Assets.Source.UI.Components
{
	public class BuyCarButton : MonoBehaviour
	{
		public static event onPurchase onBuyCarClick;

		public void Awake()
		{
			GetComponent<Button>().onClick.AddListener(sendBuyCarRequest);
		}

		private void sendBuyCarRequest()
		{
			object[] args = new object[]
			{
				CarsResourcesContainer.instance.carsDataSlots[GarageMaster.instance.carSelectionIndex],
				GarageMaster.instance.selectedCarPrice
			};

			if (onBuyCarClick != null)
			{
				onBuyCarClick(args);
			}
			else
			{
				Debug.LogWarning("No listeners found for event 'onBuyCarClick'");
			}
		}
	}
}
