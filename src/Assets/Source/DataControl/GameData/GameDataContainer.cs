/*
 * Holds the game type, world and the vehicle, traffic and speed tuning values for every scene
 * through a static instance kept across scene loads. Only gameType and worldType persist: the
 * surviving instance reads them from a binary file under the persistent data path in Awake and
 * writes them back when the application quits; the tuning fields come from their defaults or the
 * inspector.
 */
using Assets.Source.DataControl.Components;
using Assets.Source.Utilities;
using System.IO;
using TrafficRacerUtility;
using UnityEngine;

namespace Assets.Source.DataControl.GameData
{
	using Assets.Source.DataControl.GameData.Components;

	public class GameDataContainer : MonoBehaviour, ISingleton
	{
		public enum GAME_TYPE { ONE_WAY, TWO_WAYS }
		public enum WORLD_TYPE { WORLD_A, WORLD_B }

		public static GameDataContainer instance;

		public GAME_TYPE gameType = GAME_TYPE.ONE_WAY;
		public WORLD_TYPE worldType = WORLD_TYPE.WORLD_A;

		[Header("Player vehicle")]
		public float wheelTurnAngle = 30.0f;
		public float vehicleMass = 1000.0f;
		public float forwardTiltAmount = 2.0f;
		public float sideTiltAmount = 3.0f;
		public float yAxisSpawnOffset = 0.0f;

		[Header("Traffic")]
		public float spawnDelayTimer = 1.0f;
		public int trafficPoolSize = 12;
		public float startSpawnSpeed = 40.0f;
		public float allowedMaximumOfSpeedDifference = 30.0f;

		[Header("Speed")]
		public float rawToRealSpeedMultiplier = 2.5f;
		public float tilesMoveSpeed;

		public void Awake()
		{
			singleton();

			// A duplicate has already destroyed its object, so only the surviving instance loads.
			if (instance == this)
			{
				loadGameData();
			}
		}

		public void OnApplicationQuit()
		{
			saveGameData();
		}

		private void loadGameData()
		{
			string path = Path.Combine(Application.persistentDataPath, Constants.PPATH_GAME_DATA);

			// With no file yet, the defaults ONE_WAY and WORLD_A stay in place.
			if (File.Exists(path))
			{
				GameData data = DataSerializer.ReadFromBinaryFile<GameData>(path);

				gameType = data.gameType;
				worldType = data.worldType;
			}
		}

		private void saveGameData()
		{
			string path = Path.Combine(Application.persistentDataPath, Constants.PPATH_GAME_DATA);
			GameData data = new GameData();

			data.gameType = gameType;
			data.worldType = worldType;

			DataSerializer.WriteToBinaryFile(path, data);
		}

		public void singleton()
		{
			if (instance != null)
			{
				DestroyImmediate(this.gameObject);
				return;
			}

			instance = this;
			DontDestroyOnLoad(this.gameObject);
		}
	}
}
