/*
 * Gives scenes UI prefabs and upgrade sprites set in the inspector, through a static instance kept
 * across scene loads; the first instance wins and later copies destroy their own object.
 */
using Assets.Source.Utilities;
using UnityEngine;

namespace Assets.Source.DataControl.UI
{
	public class UiDataContainer : MonoBehaviour, ISingleton
	{
		public static UiDataContainer instance;

		[Header("Prefabs")]
		public GameObject popUpAddCashPanel;
		public GameObject paintSlotButton;
		public GameObject wheelSlotButton;
		public GameObject upgradeButton;

		[Header("Upgrade sprites")]
		public Sprite speedUpgradeSprite;
		public Sprite handlingUpgradeSprite;
		public Sprite brakingUpgradeSprite;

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
