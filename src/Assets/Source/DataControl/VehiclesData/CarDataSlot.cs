/*
 * Pairs a car's object with its specs; saveCarsData stores only carSpecs.
 */
using Assets.Source.DataControl.CarsData.Components;

namespace Assets.Source.DataControl.VehiclesData
{
	[System.Serializable]
	public struct CarDataSlot
	{
		public CarObject carObject;
		public CarSpecifications carSpecs;
	}
}
