using Assets.Source.DataControl.Components;
using Assets.Source.DataControl.GameData;
using UnityEngine;

namespace Assets.Source.Game.Race
{
	public class OppositeDirectionTracker
	{
		// In TWO_WAYS only: time the player is over the opposite lanes, that is when a ray from
		// RAY_HEIGHT above the player's position, straight down for RAY_DISTANCE, hits the box on
		// the opposite-direction layer; worth OPP_DIR_SCORE_PER_SECOND points per second.
		private const float RAY_HEIGHT = 1.0f;
		private const float RAY_DISTANCE = 5.0f;
		private const int OPP_DIR_SCORE_PER_SECOND = 20;

		private float _oppDirTime;

		public void updateOppositeDirTracker()
		{
			if (GameDataContainer.instance.gameType == GameDataContainer.GAME_TYPE.TWO_WAYS && RaceMaster.instance.playerCarReference != null)
			{
				RaycastHit _hit;
				Vector3 _rayOrigin = RaceMaster.instance.playerCarReference.transform.position + Vector3.up * RAY_HEIGHT;

				if (Physics.Raycast(_rayOrigin, Vector3.down, out _hit, RAY_DISTANCE, Constants.LAYER_OPP_DIR_MASK))
				{
					_oppDirTime += Time.deltaTime;
				}
			}
		}

		public float getOppDirTime()
		{
			return _oppDirTime;
		}

		public int getOppDirScore()
		{
			return (int)(_oppDirTime * OPP_DIR_SCORE_PER_SECOND);
		}
	}
}
