/*
 * Serializable holder of three resource names and three stat values; CarsResourcesContainer does
 * not save it.
 */
namespace Assets.Source.DataControl.VehiclesData
{
	[System.Serializable]
	public class VehicleCreatorModule
	{
		public string bodyResourceName;
		public string wheelResourceName;
		public string paintResourceName;

		public ushort speed;
		public ushort handling;
		public ushort braking;
	}
}
