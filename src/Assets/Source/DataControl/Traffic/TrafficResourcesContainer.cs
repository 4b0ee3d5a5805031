/*
 * Holds the list of traffic car types through a static instance kept across scene loads; the list
 * starts empty unless the inspector fills it.
 */
using Assets.Source.Utilities;
using Assets.Source.Vehicles.TrafficCars;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Source.DataControl.Traffic
{
	public class TrafficResourcesContainer : MonoBehaviour, ISingleton
	{
		public static TrafficResourcesContainer instance;

		public List<TrafficCar> trafficCars = new List<TrafficCar>();

		public void Awake()
		{
			singleton();
		}

		public void singleton()
		{
			if (instance != null)
			{
				DestroyImmediate(this.gameObject);
				return;
			}

			instance = this;
			DontDestroyOnLoad(this.gameObject);
		}
	}
}
