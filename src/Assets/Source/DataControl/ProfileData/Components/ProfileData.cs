/*
 * Saved form of the three ProfileDataContainer values: cash and the two best scores.
 */
namespace Assets.Source.DataControl.ProfileData.Components
{
	[System.Serializable]
	public class ProfileData
	{
		public int cash;
		public int highestScoreOneWay;
		public int highestScoreTwoWays;
	}
}
