using UnityEngine;

namespace Assets.Source.Game.Race
{
	public class DistanceTracker
	{
		// Metres from the player's real speed: km/h / 3.6 = m/s, times the frame time; one score
		// point per whole metre.
		private const float KMH_PER_METRE_PER_SECOND = 3.6f;
		private const int DISTANCE_SCORE_PER_METRE = 1;

		private float _distanceTravelled;

		public void updateDistanceTracker()
		{
			if (RaceMaster.instance.playerCarReference != null)
			{
				_distanceTravelled += RaceMaster.instance.playerCarReference.carDashboard.actualRealSpeed / KMH_PER_METRE_PER_SECOND * Time.deltaTime;
			}
		}

		public int getDistanceTravelled()
		{
			return (int)_distanceTravelled;
		}

		public int getDistanceScore()
		{
			return getDistanceTravelled() * DISTANCE_SCORE_PER_METRE;
		}
	}
}
