using Assets.Source.Vehicles.Components;

namespace Assets.Source.Game.Race
{
	public class OvertakesTracker
	{
		// Every close overtake counts once, with the score its overtake module sends. Events wait
		// as pending until the next update folds them in, so none count after the crash, when
		// the trackers are no longer updated.
		private int _pendingOvertakes;
		private int _pendingScore;

		private int _overtakesCount;
		private int _overtakesScore;

		public OvertakesTracker()
		{
			OvertakeModule.onCloseOvertake += receiveCloseOvertake;
		}

		public void updateOvertakesTracker()
		{
			_overtakesCount += _pendingOvertakes;
			_overtakesScore += _pendingScore;

			_pendingOvertakes = 0;
			_pendingScore = 0;
		}

		public int getOvertakesCount()
		{
			return _overtakesCount;
		}

		public int getOvertakesScore()
		{
			return _overtakesScore;
		}

		private void receiveCloseOvertake(object score)
		{
			_pendingOvertakes++;
			_pendingScore += (int)score;
		}
	}
}
