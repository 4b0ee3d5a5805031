/*
 * Loads the race, garage and menu loading scenes by name and quits the application; the race load
 * also runs when the UI raises its start-game event.
 */
using Assets.Source.UI.Master;
using Assets.Source.Utilities;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Assets.Source.Game.Scenes
{
	public class ScenesMaster : MonoBehaviour, ISingleton, IMessaging
	{
		public static ScenesMaster instance;

		public void Awake()
		{
			singleton();
		}

		public void OnEnable()
		{
			subscribe();
		}

		public void OnDisable()
		{
			unsubscribe();
		}

		public void loadRaceScene()
		{
            // Time.timeScale is global and survives scene loads, so it is set back to 1 before
            // each load.
            Time.timeScale = 1;
            SceneManager.LoadScene("loadingRace");
		}

		public void loadGarageScene()
		{
            Time.timeScale = 1;
            SceneManager.LoadScene("loadingGarage");
		}

		public void loadMenuScene()
		{
            Time.timeScale = 1;
            SceneManager.LoadScene("loadingMenu");
            // LoadScene switches scenes on the next frame, so the interstitial is requested while
            // the current scene is still loaded.
            GoogleMobileAdsDemoScript.instance.ShowInterstitial();
		}

		public void quitGame()
		{
			Application.Quit();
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

		public void subscribe()
		{
			UiMaster.onStartGame += loadRaceScene;
		}

		public void unsubscribe()
		{
			UiMaster.onStartGame -= loadRaceScene;
		}

		#endregion

	}
}
