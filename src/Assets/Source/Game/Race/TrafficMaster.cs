/*
 * Spawns traffic cars from a pool that is built once and then reused while the race is on. Start
 * reads the spawn delay and pool size, and the first Update instantiates the whole pool, inactive,
 * at random spawn points. While RaceMaster reports the game on, a timer tries to activate one
 * random pooled car each delay period, but only once the player's real speed reaches the
 * configured start speed. Cars come back through resetCar when a disable trigger fires.
 */
using Assets.Source.Containers;
using Assets.Source.DataControl.GameData;
using Assets.Source.DataControl.Traffic;
using Assets.Source.Game.Components;
using Assets.Source.Utilities;
using Assets.Source.Vehicles.Base;
using Assets.Source.Vehicles.TrafficCars;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.Source.Game.Race
{
	public class TrafficMaster : MonoBehaviour, IMessaging, ISingleton
	{
		public static TrafficMaster instance;

		public List<Transform> spawnPoints = new List<Transform>();
		public List<GameObject> trafficCarsPool = new List<GameObject>();
		public BasePlayerCar playerCarReference;
		public SpawnZone spawnZone;
		public ushort carsEnabled;

		private float _spawnDelayTimerMax = 1f; // this value is setup in start

		private int _poolSize;
		/// <summary>
		/// Starts at 0, so the first spawn attempt happens on the first frame that spawning is
		/// permitted.
		/// </summary>
		private float _spawnDelayTimer;
		/// <summary>
		/// Stays false until a player reference has arrived and its speed has reached the
		/// threshold.
		/// </summary>
		private bool _globalSpawnPermission;
		private bool _isPoolCreated;

		private Vector3 _resetPosition = Vector3.zero;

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
			initializeTrafficCreator();
		}

		public void Update()
		{
			// Runs once, on the first Update, after Start has set _poolSize.
			if (!_isPoolCreated)
			{
				_isPoolCreated = true;
				createPoolTrafficCars();
			}

			if (RaceMaster.instance.IsGameOn)
			{
				updateTrafficCreator();
				updateSpawning();
			}
		}

		private void initializeTrafficCreator()
		{
			if (spawnPoints.Count == 0)
			{
				Debug.LogError("Forward Spawn points list is null");
			}

			_spawnDelayTimerMax = GameDataContainer.instance.spawnDelayTimer;
			_poolSize = GameDataContainer.instance.trafficPoolSize;
		}

		private void createPoolTrafficCars()
		{
			byte trafficIndex;
			byte trafficCount = (byte)TrafficResourcesContainer.instance.trafficCars.Count;
			byte spawnPointIndex;
			byte spawnPointsCount = (byte)spawnPoints.Count;

			for (ushort i = 0; i < _poolSize; i++)
			{
				// Random.Range with int bounds excludes the upper bound, so the indices run from 0
				// to count minus 1.
				trafficIndex = (byte)UnityEngine.Random.Range(0, trafficCount);
				spawnPointIndex = (byte)UnityEngine.Random.Range(0, spawnPointsCount);

				GameObject carTraffic = TrafficResourcesContainer.instance.trafficCars[trafficIndex].gameObject;
				GameObject instantiated = null;
				Vector3 spawnPosition = spawnPoints[spawnPointIndex].position;
				Quaternion spawnRotation = Quaternion.identity;

				instantiated = GameObject.Instantiate(carTraffic, spawnPosition, spawnRotation);
				// The loop index is appended to the clone's name, so each pooled instance gets a
				// distinct suffix.
				instantiated.name += " " + i;

				var trafficCar = instantiated.GetComponent<TrafficCar>();
				trafficCar.setSpawnReference(spawnPoints[spawnPointIndex]);

				// Every pooled car starts inactive under the traffic container; spawnCar only ever
				// activates one.
				instantiated.SetActive(false);
				instantiated.transform.parent = ContainerMaster.instance.trafficContainer;
				trafficCarsPool.Add(instantiated);
			}
		}

		private void updateTrafficCreator()
		{
			if (playerCarReference != null)
			{
				// Re-evaluated every frame, so spawning pauses again whenever the player drops
				// below the start speed.
				_globalSpawnPermission = playerCarReference.carDashboard.actualRealSpeed >= GameDataContainer.instance.startSpawnSpeed;
			}
		}

		private void updateSpawning()
		{
			if (_globalSpawnPermission)
			{
				_spawnDelayTimer -= Time.deltaTime;

				// The timer resets after every attempt, even when spawnCar activated nothing.
				if (_spawnDelayTimer <= 0)
				{
					spawnCar();
					_spawnDelayTimer = _spawnDelayTimerMax;
				}
			}

		}

		/// <summary>
		/// Picks one random pooled car and activates it only if the spawn zone is free and that car
		/// is inactive. Otherwise the attempt is dropped, so when few cars are inactive, many
		/// attempts spawn nothing.
		/// </summary>
		private void spawnCar()
		{
			byte trafficObjIndex;
			byte trafficObjCount = (byte)trafficCarsPool.Count;

			trafficObjIndex = (byte)UnityEngine.Random.Range(0, trafficObjCount);
			GameObject trafficCarObject = trafficCarsPool[trafficObjIndex];

			if (!spawnZone.IsBusy)
			{
				if (!trafficCarObject.activeSelf)
				{
					trafficCarObject.SetActive(true);
				} else
				{
					return;
				}
			}
			else
			{
				return;
			}
		}

		/// <summary>
		/// Returns an active car to the pool: it deactivates the car, re-enables its box collider,
		/// marks it alive and moves it to a new random spawn point, which is also stored on the
		/// car. Inactive cars are ignored, so a repeated trigger for the same car does nothing.
		/// </summary>
		public void resetCar(GameObject trafficCarObject)
		{
			byte spawnPointIndex;
			byte spawnPointsCount = (byte)spawnPoints.Count;

			spawnPointIndex = (byte)UnityEngine.Random.Range(0, spawnPointsCount);

			if (trafficCarObject.activeSelf)
			{
				trafficCarObject.SetActive(false);

				if (!trafficCarObject.GetComponent<BoxCollider>().enabled)
				{
					trafficCarObject.GetComponent<BoxCollider>().enabled = true;
				}

				trafficCarObject.GetComponent<TrafficCar>().isCarAlive = true;
				_resetPosition = spawnPoints[spawnPointIndex].position;
				trafficCarObject.GetComponent<TrafficCar>().setSpawnReference(spawnPoints[spawnPointIndex]);
				trafficCarObject.transform.position = _resetPosition;
			}
		}

		/// <summary>
		/// Returns a spawn point next to the given one in list order. Index 0 gives 1, the last
		/// index gives the one before it, and a middle index gives either neighbour.
		/// </summary>
		public Transform getRandomNearSpawnPoint(Transform currentSpawnPoint)
		{
			byte currentIndex = (byte)spawnPoints.IndexOf(currentSpawnPoint);
			byte maxIndex = (byte)(spawnPoints.Count - 1);
			byte target;

			// if current index of SP is the first in the line
			if (currentIndex == 0)
			{
				target = 1;

				return spawnPoints.ElementAt(target);
			}
			// if current index of SP is the last in the line
			else if (currentIndex == maxIndex)
			{
				target = (byte)(maxIndex - 1);

				return spawnPoints.ElementAt(target);
			}
			// if current index of SP is middle in the line
			else
			{
				byte left = (byte)(currentIndex - 1);
				byte right = (byte)(currentIndex + 1);

				// On ints, Random.Range(-1, 1) yields -1 or 0, and the unchecked byte cast turns
				// -1 into 255. So 255 picks the left neighbour and 0 the right one, each about
				// half the time; for index 2 that is 1 or 3.
				int selector = (byte)Random.Range(-1, 1);
				if (selector > 0)
				{
					target = left;
				}
				else
				{
					target = right;
				}

				return spawnPoints.ElementAt(target);
			}
		}

		private void receivePlayerReference(object val)
		{
			playerCarReference = (BasePlayerCar)val;
		}

		#region Messaging

		public void subscribe()
		{
			BasePlayerCar.onPlayerRef += receivePlayerReference;
			DisableTrigger.onTouchDisable += resetCar;
		}

		public void unsubscribe()
		{
			BasePlayerCar.onPlayerRef -= receivePlayerReference;
			DisableTrigger.onTouchDisable -= resetCar;
		}

		public void singleton()
		{
			if (instance != null)
			{
				DestroyImmediate(this.gameObject);
				return;
			}

			instance = this;
		}

		#endregion

	}
}
