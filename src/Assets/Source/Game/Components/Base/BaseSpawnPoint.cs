using Assets.Source.DataControl.GameData;
using UnityEngine;

namespace Assets.Source.Game.Components.Base
{
	public class BaseSpawnPoint : MonoBehaviour
	{
		public enum DIRECTION
		{
			FORWARD,
			BACK
		}

		public DIRECTION direction;
		public BaseSpawnPoint childObject;

		public void Awake()
		{
			// Back-driving traffic only in TWO_WAYS: there a lane of the opposite side uses its
			// BackSpawnPoint, every other lane its own (forward) spawn point.
			BackSpawnPoint _backSpawnPoint = GetComponent<BackSpawnPoint>();

			if (GameDataContainer.instance.gameType == GameDataContainer.GAME_TYPE.TWO_WAYS && _backSpawnPoint != null)
			{
				childObject = _backSpawnPoint;
			}
			else
			{
				childObject = this;
			}
		}
	}
}
