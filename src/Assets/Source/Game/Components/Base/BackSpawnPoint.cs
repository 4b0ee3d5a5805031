/*
 * Adds nothing; BaseSpawnPoint.Awake looks for it to pick the spawn point used in TWO_WAYS.
 */
namespace Assets.Source.Game.Components.Base
{
	public class BackSpawnPoint : BaseSpawnPoint
	{

	}
}
