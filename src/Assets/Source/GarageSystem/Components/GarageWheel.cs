/*
 * Unlock flag and price for a wheel option; the race player creator strips it from spawned wheels.
 */
using UnityEngine;

namespace Assets.Source.GarageSystem.Components
{
	[System.Serializable]
	public class GarageWheel : MonoBehaviour
	{
		[ShowOnly]
		public bool isUnlocked;
		[HideInInspector]
		public ushort price;
	}
}
