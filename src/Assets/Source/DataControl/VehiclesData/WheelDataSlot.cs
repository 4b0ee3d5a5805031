/*
 * Pairs a wheel's objects with its specs; saveCarsData stores only wheelSpecs.
 */
using Assets.Source.DataControl.CarsData.Components;

namespace Assets.Source.DataControl.VehiclesData
{
	[System.Serializable]
	public struct WheelDataSlot
	{
		public WheelObjects wheelObject;
		public WheelSpecifications wheelSpecs;
	}
}
