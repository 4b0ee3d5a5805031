/*
 * Keeps the player's cash and the best score for each game type through a static instance kept
 * across scene loads. The surviving instance loads these three values from a binary file under the
 * persistent data path in Awake and saves them when the application quits, so changes made through
 * its methods last between sessions.
 */
using Assets.Source.DataControl.Components;
using Assets.Source.Utilities;
using System.IO;
using TrafficRacerUtility;
using UnityEngine;

namespace Assets.Source.DataControl.Profile
{
	using Assets.Source.DataControl.ProfileData.Components;

	public class ProfileDataContainer : MonoBehaviour, ISingleton
	{
		public static ProfileDataContainer instance;

		/// <summary>
		/// 1000 is the starting cash when no save file exists.
		/// </summary>
		public int cash = 1000;
		public int highestScoreOneWay;
		public int highestScoreTwoWays;

		public void Awake()
		{
			singleton();

			if (instance == this)
			{
				loadProfileData();
			}
		}

		public void OnApplicationQuit()
		{
			saveProfileData();
		}

		public int getUserCash()
		{
			return cash;
		}

		/// <summary>
		/// No check is made here: cash 50 minus 100 leaves -50.
		/// </summary>
		public void subtractCash(ushort value)
		{
			cash -= value;
		}

		public void addUserCash(int value)
		{
			cash += value;
		}

		/// <summary>
		/// Keeps the maximum: with 300 stored, 250 is ignored and 320 replaces it.
		/// </summary>
		public void setHighestScoreOneWay(int score)
		{
			if (score > highestScoreOneWay)
			{
				highestScoreOneWay = score;
			}
		}

		public void setHighestScoreTwoWays(int score)
		{
			if (score > highestScoreTwoWays)
			{
				highestScoreTwoWays = score;
			}
		}

		private void loadProfileData()
		{
			string path = Path.Combine(Application.persistentDataPath, Constants.PPATH_PROFILE_DATA);

			if (File.Exists(path))
			{
				ProfileData data = DataSerializer.ReadFromBinaryFile<ProfileData>(path);

				cash = data.cash;
				highestScoreOneWay = data.highestScoreOneWay;
				highestScoreTwoWays = data.highestScoreTwoWays;
			}
		}

		private void saveProfileData()
		{
			string path = Path.Combine(Application.persistentDataPath, Constants.PPATH_PROFILE_DATA);
			ProfileData data = new ProfileData();

			data.cash = cash;
			data.highestScoreOneWay = highestScoreOneWay;
			data.highestScoreTwoWays = highestScoreTwoWays;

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
