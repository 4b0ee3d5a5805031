/*
 * Shows the player's best one-way and two-ways scores. It stores the chosen game type in the
 * shared game data, where the game-over panel later reads it to decide which best score to record.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Source.UI.Base;
using Assets.Source.DataControl.GameData;
using Assets.Source.DataControl.Profile;

namespace Assets.Source.UI
{
	public class GameTypePanel : Base.BasePanel
	{
		public Text highestScoreOneWayText;
		public Text highestScoreTwoWaysText;

		public void Awake()
		{
			initializePanel();
		}

		public void Update()
		{
			updateHighestScoreTexts();
		}

		public override void initializePanel()
		{
			if (highestScoreOneWayText == null || highestScoreTwoWaysText == null)
			{
				Debug.LogError("Some text element is not initialized");
			}
		}

		private void updateHighestScoreTexts()
		{
			// Compared every frame; the Text is written only when the profile value's text differs
			// from what is shown.
			if (highestScoreOneWayText.text != ProfileDataContainer.instance.highestScoreOneWay.ToString())
			{
				highestScoreOneWayText.text = ProfileDataContainer.instance.highestScoreOneWay.ToString();
			}
			if (highestScoreTwoWaysText.text != ProfileDataContainer.instance.highestScoreTwoWays.ToString())
			{
				highestScoreTwoWaysText.text = ProfileDataContainer.instance.highestScoreTwoWays.ToString();
			}
		}

		public void selectGameTypeOneWay()
		{
			GameDataContainer.instance.gameType = GameDataContainer.GAME_TYPE.ONE_WAY;
		}

		public void selectGameTypeTwoWays()
		{
			GameDataContainer.instance.gameType = GameDataContainer.GAME_TYPE.TWO_WAYS;
		}
	}
}
