using Assets.Source.DataControl.Components;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Source.Game.Components
{
	public class SpawnZone : MonoBehaviour
	{
		// A car sent back to the pool while inside gets no exit message, so only the tracked cars
		// that are still active in hierarchy keep the zone busy.
		public bool IsBusy
		{
			get
			{
				_trafficCarsInside.RemoveAll((c) => c == null || !c.gameObject.activeInHierarchy);

				return _trafficCarsInside.Count > 0;
			}
		}

		private List<Collider> _trafficCarsInside = new List<Collider>();

		public void OnTriggerEnter(Collider other)
		{
			if (other.tag == Constants.TAG_TRAFFIC_CAR && !_trafficCarsInside.Contains(other))
			{
				_trafficCarsInside.Add(other);
			}
		}

		public void OnTriggerExit(Collider other)
		{
			_trafficCarsInside.Remove(other);
		}
	}
}
