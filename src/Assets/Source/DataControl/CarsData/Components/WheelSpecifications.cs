/*
 * Unlock state and price of one wheel slot, kept in the saved cars data; price is a ushort, 0 to
 * 65535.
 */
namespace Assets.Source.DataControl.CarsData.Components
{
	[System.Serializable]
	public struct WheelSpecifications
	{
		public bool isUnlocked;
		public ushort price;

		public WheelSpecifications(bool isUnlocked, ushort price)
		{
			this.isUnlocked = isUnlocked;
			this.price = price;
		}
	}
}
