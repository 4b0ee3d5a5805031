/*
 * Saved form of the game type and world choice held by GameDataContainer.
 */
namespace Assets.Source.DataControl.GameData.Components
{
	[System.Serializable]
	public class GameData
	{
		public GameDataContainer.GAME_TYPE gameType;
		public GameDataContainer.WORLD_TYPE worldType;
	}
}
