/*
 * Concrete loading screen that initializes in Awake and starts the scene load in Start, so setup
 * is done before loading begins.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Assets.Source.UI.Loading.Base;

public class Loading : BaseLoadingScreen
{
	public void Awake()
	{
		initializeLoadingScreen();
	}

	public void Start()
	{
		loadScene();
	}
}
