/*
 * Shows the finished race's statistics, turns them into cash rewards and records the result. Awake
 * fills the statistic texts and reads the four cash ratios. Start then computes each reward once,
 * shows it, adds the total to the player's cash and passes the score to the best-score setter for
 * the current game type. The ratios must be read in Awake before Start uses them.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Source.Game.Race;
using Assets.Source.DataControl;
using Assets.Source.DataControl.Profile;
using Assets.Source.DataControl.GameData;
using Assets.Source.DataControl.GamePreferences;

namespace Assets.Source.UI
{
	public class GameOverPanel : Base.BasePanel
	{
		[Space(15)]
		public Text totalScoreText;
		public Text totalDistanceText;
		public Text closeOvertakesCount;
		public Text keepAboveText;
		public Text oppositeDirection;

		[Space(15)]
		public Text totalDistanceRewardText;
		public Text closeOvertakesCountRewardText;
		public Text keepAboveRewardText;
		public Text oppositeDirectionRewardText;
		public Text totalCashRewardText;

		/// <summary>
		/// Guards updateGameOverResults so cash is added to the profile at most once after each
		/// initializePanel call.
		/// </summary>
		private bool _isRaceFinished;

		private int _totalDistanceCash;
		private int _closeOvertakesCash;
		private int _keepAboveCash;
		private int _oppositeDirCash;
		private int _totalCashReward;

		private float _distanceRatio;
		private float _overtakesRatio;
		private float _keepAboveRatio;
		private float _oppositeDirRatio;

		public void Awake()
		{
			initializePanel();
		}

		public void Start()
		{
			updateGameOverResults();
		}

		public void setPanelData(object args)
		{

		}

		public override void initializePanel()
		{
			_isRaceFinished = false;

			totalScoreText.text = RaceMaster.instance.TotalScore.ToString();
			totalDistanceText.text = RaceMaster.instance.DistanceTraveled.ToString();
			closeOvertakesCount.text = RaceMaster.instance.CloseOvertakes.ToString();
			keepAboveText.text = RaceMaster.instance.HighSpeedTime.ToString();
			oppositeDirection.text = RaceMaster.instance.OppositeDirTime.ToString();

			_distanceRatio = GamePrefsContainer.instance.distanceCashRatio;
			_overtakesRatio = GamePrefsContainer.instance.overtakeCashRatio;
			_keepAboveRatio = GamePrefsContainer.instance.keepAboveCashRatio;
			_oppositeDirRatio = GamePrefsContainer.instance.oppositeDirectionRatio;
		}

		public void updateGameOverResults()
		{
			if (!_isRaceFinished)
			{
				_isRaceFinished = true;

				// Each part is rounded on its own before the parts are summed. For example, a
				// distance of 1234 at ratio 0.1 gives 123, and 3 overtakes at ratio 12.5 give 38,
				// because Mathf.RoundToInt rounds 37.5 to the even 38.
				_totalDistanceCash = Mathf.RoundToInt(RaceMaster.instance.DistanceTraveled * _distanceRatio);
				totalDistanceRewardText.text = _totalDistanceCash.ToString();

				_closeOvertakesCash = Mathf.RoundToInt(RaceMaster.instance.CloseOvertakes * _overtakesRatio);
				closeOvertakesCountRewardText.text = _closeOvertakesCash.ToString();

				_keepAboveCash = Mathf.RoundToInt(RaceMaster.instance.HighSpeedTime * _keepAboveRatio);
				keepAboveRewardText.text = _keepAboveCash.ToString();

				_oppositeDirCash = Mathf.RoundToInt(RaceMaster.instance.OppositeDirTime * _oppositeDirRatio);
				oppositeDirectionRewardText.text = _oppositeDirCash.ToString();

				_totalCashReward = _totalDistanceCash + _closeOvertakesCash + _keepAboveCash + _oppositeDirCash;
				totalCashRewardText.text = _totalCashReward.ToString();

				ProfileDataContainer.instance.addUserCash(_totalCashReward);

				// Any game type other than one-way is recorded as the two-ways score.
				if(GameDataContainer.instance.gameType == GameDataContainer.GAME_TYPE.ONE_WAY)
				{
					ProfileDataContainer.instance.setHighestScoreOneWay(RaceMaster.instance.TotalScore);
				}
				else
				{
					ProfileDataContainer.instance.setHighestScoreTwoWays(RaceMaster.instance.TotalScore);
				}
			}
		}
	}
}
