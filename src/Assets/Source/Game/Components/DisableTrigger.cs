/*
 * Raises the static onTouchDisable event with the object of each traffic-tagged collider entering
 * this trigger, and logs a warning when no handler is subscribed.
 */
using Assets.Source.DataControl.Components;
using UnityEngine;

namespace Assets.Source.Game.Components
{
	public class DisableTrigger : MonoBehaviour
	{
		public static event onDisableTrigger onTouchDisable;

		public void OnTriggerEnter(Collider other)
		{
			if (other.tag == Constants.TAG_TRAFFIC_CAR)
			{
				sendTouchDisable(other.gameObject);
			}
		}

		private void sendTouchDisable(GameObject trafficCar)
		{
			if (DisableTrigger.onTouchDisable != null)
			{
				DisableTrigger.onTouchDisable(trafficCar);
			}
			else
			{
				Debug.LogWarning("No listeners found for event 'onTouchDisable'");
			}
		}
	}
}
