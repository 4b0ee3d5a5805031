/*
 * Save-file shape for CarsResourcesContainer: the specs of every car, wheel and paint slot, in
 * slot order.
 */
namespace Assets.Source.DataControl.CarsData.Components
{
	[System.Serializable]
	public class CarsData
	{
		public CarSpecifications[] carsSpecs;
		public WheelSpecifications[] wheelsSpecs;
		public PaintSpecifications[] paintsSpecs;
	}
}
