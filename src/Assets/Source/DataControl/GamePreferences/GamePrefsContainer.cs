/*
 * Inspector-tuned values for upgrade pricing and race cash rewards, reached through a static
 * instance kept across scene loads; nothing here is loaded from or saved to a file.
 */
using Assets.Source.Utilities;
using UnityEngine;

namespace Assets.Source.DataControl.GamePreferences
{
	public class GamePrefsContainer : MonoBehaviour, ISingleton
	{
		public static GamePrefsContainer instance;

		[Header("Upgrades")]
		public ushort upgradePercentage = 10;
		public ushort startUpgradePrice = 100;

		[Header("Race rewards")]
		public float distanceCashRatio = 0.1f;
		public float overtakeCashRatio = 10.0f;
		public float keepAboveCashRatio = 2.0f;
		public float oppositeDirectionRatio = 4.0f;

		public void Awake()
		{
			singleton();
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
