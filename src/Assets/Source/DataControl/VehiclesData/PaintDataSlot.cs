/*
 * Pairs a paint's object with its specs; saveCarsData stores only paintSpecs.
 */
using Assets.Source.DataControl.CarsData.Components;

namespace Assets.Source.DataControl.VehiclesData
{
	[System.Serializable]
	public struct PaintDataSlot
	{
		public PaintObject paintObject;
		public PaintSpecifications paintSpecs;
	}
}
