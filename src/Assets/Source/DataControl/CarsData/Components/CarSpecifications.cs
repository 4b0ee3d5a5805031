/*
 * Serializable record of three car stats, each with a default, a limit and a current value, plus
 * unlock state and price; it is what the saved cars data stores per car.
 */
namespace Assets.Source.DataControl.CarsData.Components
{
	[System.Serializable]
	public struct CarSpecifications
	{
		public ushort speedDefaultVal;
		public ushort speedLimitVal;
		public ushort speed;

		public ushort handlingDefaultVal;
		public ushort handlingLimitVal;
		public ushort handling;

		public ushort brakingDefaultVal;
		public ushort brakingLimitVal;
		public ushort braking;

		public bool isUnlocked;
		/// <summary>
		/// Stats and price are ushort, so each holds 0 to 65535.
		/// </summary>
		public ushort price;

		/// <summary>
		/// Arguments are copied by position: speed, handling and braking triples, then unlock flag
		/// and price.
		/// </summary>
		public CarSpecifications(ushort speedDefaultVal, ushort speedLimitVal, ushort speed, ushort handlingDefaultVal, ushort handlingLimitVal, ushort handling, ushort brakingDefaultVal, ushort brakingLimitVal, ushort braking, bool isUnlocked, ushort price)
		{
			this.speedDefaultVal = speedDefaultVal;
			this.speedLimitVal = speedLimitVal;
			this.speed = speed;

			this.handlingDefaultVal = handlingDefaultVal;
			this.handlingLimitVal = handlingLimitVal;
			this.handling = handling;

			this.brakingDefaultVal = brakingDefaultVal;
			this.brakingLimitVal = brakingLimitVal;
			this.braking = braking;

			this.isUnlocked = isUnlocked;
			this.price = price;
		}
	}
}
