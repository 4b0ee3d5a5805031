/*
 * Holds the race state and the score trackers for the current race. Start creates the distance,
 * overtakes, high-speed and opposite-direction trackers, and each Update advances all four while
 * tracking is on. An accident event from any traffic car stops the trackers at once and clears
 * IsGameOn two seconds later; the traffic spawner polls IsGameOn. The player car reference arrives
 * through the onPlayerRef event.
 */
using Assets.Source.Game.Components;
using Assets.Source.Vehicles.Base;
using Assets.Source.Vehicles.TrafficCars;
using Assets.Source.Utilities;
using System.Collections;
using UnityEngine;

namespace Assets.Source.Game.Race
{
	public class RaceMaster : MonoBehaviour, ISingleton, IMessaging
	{
		public static RaceMaster instance;
		public BasePlayerCar playerCarReference;

		/// <summary>
		/// The backing field starts true, so this already reads true before Start calls startGame.
		/// </summary>
		public bool IsGameOn { get { return _isGameOn; } private set { _isGameOn = value; } }

		private DistanceTracker _distanceTracker;
		private OvertakesTracker _overtakesTracker;
		private HighSpeedTracker _highSpeedTracker;
		private OppositeDirectionTracker _oppDirTracker;

		private bool _isGameOn = true;
		private bool _areTrackersOn = true;

		// -------------------- Trackers data -------------------- //

		public int TotalScore { get { return DistanceScore + OvertakesScore + HighSpeedScore + OppositeDirScore; } }

		/// <summary>
		/// These score getters, and TotalScore above (the sum of the four scores), read the
		/// trackers directly, so they need Start to have created them.
		/// </summary>
		public int HighSpeedScore { get { return _highSpeedTracker.getHighSpeedScore(); } }
		public float HighSpeedTime { get { return _highSpeedTracker.getHighSpeedTime(); } }

		/// <summary>
		/// Unlike the other getters, this returns 0 until the distance tracker exists.
		/// </summary>
		public int DistanceTraveled
		{
			get
			{
				if (_distanceTracker != null)
				{
					return _distanceTracker.getDistanceTravelled();
				}

				return 0;
			}
		}
		public int DistanceScore { get { return _distanceTracker.getDistanceScore(); } }

		public int CloseOvertakes { get { return _overtakesTracker.getOvertakesCount(); } }
		public int OvertakesScore { get { return _overtakesTracker.getOvertakesScore(); } }

		public int OppositeDirScore { get { return _oppDirTracker.getOppDirScore(); } }
		public float OppositeDirTime { get { return _oppDirTracker.getOppDirTime(); } }

		// ------------------------------------------------------- //

		public void OnEnable()
		{
			subscribe();
		}

		public void OnDisable()
		{
			unsubscribe();
		}

		public void Awake()
		{
			singleton();
		}

		public void Start()
		{
			createTrackers();
			startGame();
		}

		public void Update()
		{
			updateTrackers();
		}

		private void createTrackers()
		{
			_distanceTracker = new DistanceTracker();
			_overtakesTracker = new OvertakesTracker();
			_highSpeedTracker = new HighSpeedTracker();
			_oppDirTracker = new OppositeDirectionTracker();
		}

		private void updateTrackers()
		{
			if (_areTrackersOn)
			{
				_distanceTracker.updateDistanceTracker();
				_highSpeedTracker.updateHighSpeedTracker();
				_oppDirTracker.updateOppositeDirTracker();
				_overtakesTracker.updateOvertakesTracker();
			}
		}

		private void startGame()
		{
			IsGameOn = true;
			_areTrackersOn = true;
		}

		/// <summary>
		/// Does nothing if the game is already off; otherwise IsGameOn is cleared only after a
		/// two-second wait.
		/// </summary>
		private IEnumerator gameOver()
		{
			if (IsGameOn)
			{
				Debug.Log("<b><color=red>Game over!</color></b>");

				yield return new WaitForSeconds(2.0f);

				IsGameOn = false;
			}
		}

		/// <summary>
		/// Scores freeze on the frame of the accident while the game-over delay runs. Each accident
		/// starts its own coroutine, and one started after IsGameOn is false does nothing.
		/// </summary>
		private void receiveHitAccident()
		{
			_areTrackersOn = false;
			StartCoroutine(gameOver());
		}

		/// <summary>
		/// The sender passes the car as object; the cast throws if it is not a BasePlayerCar.
		/// </summary>
		private void receivePlayerReference(object val)
		{
			playerCarReference = (BasePlayerCar)val;
		}

		#region Messaging

		public void singleton()
		{
			if (instance != null)
			{
				DestroyImmediate(this.gameObject);
				return;
			}

			instance = this;
		}

		/// <summary>
		/// Paired with unsubscribe in OnDisable, so a disabled or destroyed RaceMaster is not left
		/// attached to the static events.
		/// </summary>
		public void subscribe()
		{
			BasePlayerCar.onPlayerRef += receivePlayerReference;
			TrafficCar.onAccident += receiveHitAccident;
		}

		public void unsubscribe()
		{
			BasePlayerCar.onPlayerRef -= receivePlayerReference;
			TrafficCar.onAccident -= receiveHitAccident;
		}

		#endregion

	}
}
