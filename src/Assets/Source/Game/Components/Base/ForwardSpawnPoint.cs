/*
 * Adds nothing to BaseSpawnPoint, and BaseSpawnPoint.Awake does not look it up by type.
 */
namespace Assets.Source.Game.Components.Base
{
	public class ForwardSpawnPoint : BaseSpawnPoint
	{

	}
}
