/*
 * Base for loading screens: it maps the chosen target to a scene name and loads that scene
 * asynchronously. Activation is held back for a delay, so the screen stays up at least that long.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

namespace Assets.Source.UI.Loading.Base
{
	public class BaseLoadingScreen : Utilities.CustomMono
	{
		public enum LOADING_TARGET
		{
			MENU_SCENE,
			GARAGE_SCENE,
			RACE_SCENE
		}

		public LOADING_TARGET loadingTarget;

		protected AsyncOperation asyncOperation;

		public float delay = 4f;

		protected virtual void initializeLoadingScreen()
		{
			initializeCustomMono();
		}

		protected void loadScene()
		{
			switch (loadingTarget)
			{
				case LOADING_TARGET.MENU_SCENE:
					{
						StartCoroutine(loadScene("menu"));
						break;
					}

				case LOADING_TARGET.GARAGE_SCENE:
					{
						StartCoroutine(loadScene("garage"));
						break;
					}

				case LOADING_TARGET.RACE_SCENE:
					{
						StartCoroutine(loadScene("race"));
						break;
					}
			}
		}

		private IEnumerator loadScene(string name)
		{
			asyncOperation = SceneManager.LoadSceneAsync(name);
			// Unity keeps the loaded scene inactive while this is false, so the switch waits for
			// the delay below even if loading finished sooner.
			asyncOperation.allowSceneActivation = false;
			// WaitForSeconds counts scaled time, so this delay depends on Time.timeScale.
			yield return new WaitForSeconds(delay);
			asyncOperation.allowSceneActivation = true;
			yield return asyncOperation;
		}
	}
}
