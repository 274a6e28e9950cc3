/*
 * Loads the second splash scene as soon as Start runs, which passes startup on to its next scene.
 */
using UnityEngine;

public class SplashScreen : MonoBehaviour
{
    //--------------------------------------------------------------//

	// Use this for initialization
	void Start()
	{
		loadNextScene();
	}

	private void loadNextScene()
	{
		Application.LoadLevel(SceneManager.secondSplashScreen);
	}
}
