/*
 * Drives the race HUD. Every tenth frame it copies the player car's speed and gear and the race
 * statistics into the dashboard texts. Each frame it checks whether the race has ended, so it can
 * show the game-over panel with an interstitial ad. The player car reference arrives through an
 * event subscribed in OnEnable. Pause toggles the time scale and swaps the pause menu with its
 * button.
 */
using UnityEngine;
using Assets.Source.Utilities;
using UnityEngine.UI;
using Assets.Source.Vehicles.Base;
using Assets.Source.Game.Race;

namespace Assets.Source.UI.Master
{
	public class UiRaceMaster : MonoBehaviour, IMessaging
	{
		#region HEADER: Dashboard UI components
		[Header("Dashboard UI components")]
		public Text totalScoreText;
		public Text speedText;
		public Text highSpeedScoreText;
		public Text distanceText;
		public Text distanceScoreText;
		public Text closeOvertakes;
		public Text overtakesScore;
		public Text oppositeDirScore;
		public Text oppositeDirTime;
		public Text scoreText;

		public Text gear;
		#endregion

		#region HEADER: Pause Menu elements
		[Header("Pause menu elements")]
		public GameObject pauseMenuPanel;
		public GameObject pauseMenuButton;
		#endregion

		#region HEADER: Game Over UI Components
		[Header("Game over UI components")]
		public GameObject gameOverPanel;
		#endregion

		#region HEADER: Other UI Race
		[Header("Other race UI panels")]
		public GameObject controlsPanel;
		public GameObject dashboardPanel;
		#endregion

		#region HEADER: Other references
		[Header("Other references")]
		public BasePlayerCar playerCar;
		#endregion

		private bool _isGameOverScreenSpawned;
		private bool _isPaused;
		/// <summary>
		/// Frame countdown for the dashboard refresh; it is reset to 10, so text updates happen
		/// every tenth frame.
		/// </summary>
		private int _counter = 10;

		public void OnEnable()
		{
			subscribe();
		}

		public void OnDisable()
		{
			unsubscribe();
		}

		public void Update()
		{
			_counter--;
			if(_counter <= 0)
			{
				updateDashboardUi();
				_counter = 10;
			}
			updateGameOverScreen();
		}
		
		private void updateDashboardUi()
		{
			// Nothing is shown until the player reference event has arrived.
			if (playerCar == null)
			{
				return;
			}
			// Each value is compared as text first, so a Text is written only when what it shows
			// has changed.
			if (speedText.text != playerCar.carDashboard.actualRealSpeed.ToString())
			{
				speedText.text = playerCar.carDashboard.actualRealSpeed.ToString();
			}
			if (gear.text != playerCar.CurrentRealGear.ToString())
			{
				gear.text = playerCar.CurrentRealGear.ToString();
			}
			if (distanceText.text != RaceMaster.instance.DistanceTraveled.ToString())
			{
				distanceText.text = RaceMaster.instance.DistanceTraveled.ToString();
			}
			if (closeOvertakes.text != RaceMaster.instance.CloseOvertakes.ToString())
			{
				closeOvertakes.text = RaceMaster.instance.CloseOvertakes.ToString();
			}
			if (overtakesScore.text != RaceMaster.instance.OvertakesScore.ToString())
			{
				overtakesScore.text = RaceMaster.instance.OvertakesScore.ToString();
			}
			if (distanceScoreText.text != RaceMaster.instance.DistanceScore.ToString())
			{
				distanceScoreText.text = RaceMaster.instance.DistanceScore.ToString();
			}
			if (totalScoreText.text != RaceMaster.instance.TotalScore.ToString())
			{
				totalScoreText.text = RaceMaster.instance.TotalScore.ToString();
			}
			if (highSpeedScoreText.text != RaceMaster.instance.HighSpeedScore.ToString())
			{
				highSpeedScoreText.text = RaceMaster.instance.HighSpeedScore.ToString();
			}
			if (oppositeDirScore.text != RaceMaster.instance.OppositeDirScore.ToString())
			{
				oppositeDirScore.text = RaceMaster.instance.OppositeDirScore.ToString();
			}
			if (oppositeDirTime.text != RaceMaster.instance.OppositeDirTime.ToString())
			{
				oppositeDirTime.text = RaceMaster.instance.OppositeDirTime.ToString();
			}
		}

		private void updateGameOverScreen()
		{
			// The flag is taken from IsGameOn each frame, so this branch runs on every frame after
			// the race ends. The active check in showGameOverScreen then shows the ad and
			// activates the panel only while the panel is still inactive.
			_isGameOverScreenSpawned = RaceMaster.instance.IsGameOn;
			if (!_isGameOverScreenSpawned)
			{
				showGameOverScreen();
				_isGameOverScreenSpawned = true;
			}
		}

		private void showGameOverScreen()
		{
			if (!gameOverPanel.activeSelf)
			{
				GoogleMobileAdsDemoScript.instance.ShowInterstitial();
				gameOverPanel.SetActive(true);
			}
		}

		public void setPause()
		{
			if (!pauseMenuPanel.activeSelf)
			{
				// Reached only when pausing, so no ad is shown when resuming.
				GoogleMobileAdsDemoScript.instance.ShowInterstitial();
				Debug.Log("Alex - Pause Admob");
			}
			_isPaused = !_isPaused;
			// A time scale of 0 stops motion driven by Time.deltaTime, but Update still runs, so
			// the dashboard keeps refreshing while the game is paused.
			Time.timeScale = _isPaused ? 0 : 1;
			pauseMenuPanel.SetActive(_isPaused);
			pauseMenuButton.SetActive(!_isPaused);
		}

		private void receivePlayerRef(object player)
		{
			// The cast expects the event to send a BasePlayerCar; any other type throws
			// InvalidCastException.
			playerCar = (BasePlayerCar)player;
		}

		public void subscribe()
		{
			BasePlayerCar.onPlayerRef += receivePlayerRef;
		}

		public void unsubscribe()
		{
			BasePlayerCar.onPlayerRef -= receivePlayerRef;
		}
	}
}
