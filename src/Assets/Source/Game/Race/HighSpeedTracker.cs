using UnityEngine;

namespace Assets.Source.Game.Race
{
	public class HighSpeedTracker
	{
		// Time the player's real speed is at or above HIGH_SPEED km/h, worth
		// HIGH_SPEED_SCORE_PER_SECOND points per second.
		private const ushort HIGH_SPEED = 100;
		private const int HIGH_SPEED_SCORE_PER_SECOND = 10;

		private float _highSpeedTime;

		public void updateHighSpeedTracker()
		{
			if (RaceMaster.instance.playerCarReference != null && RaceMaster.instance.playerCarReference.carDashboard.actualRealSpeed >= HIGH_SPEED)
			{
				_highSpeedTime += Time.deltaTime;
			}
		}

		public float getHighSpeedTime()
		{
			return _highSpeedTime;
		}

		public int getHighSpeedScore()
		{
			return (int)(_highSpeedTime * HIGH_SPEED_SCORE_PER_SECOND);
		}
	}
}
