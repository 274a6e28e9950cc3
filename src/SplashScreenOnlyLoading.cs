/*
 * Loads the splash screen scene as soon as Start runs and does no other work of its own.
 */
using UnityEngine;

public class SplashScreenOnlyLoading : MonoBehaviour
{
	//--------------------------------------------------------------//
	
	// Use this for initialization
	void Start()
	{
		loadNextScene();
	}

	private void loadNextScene()
	{
		Application.LoadLevel(SceneManager.splashScreen);
	}
}
