/*
 * Keeps one persistent BrainCloudConnect that starts brainCloud on Awake, signs in anonymously
 * when online, and then moves from the connector scene to the main menu. That move happens once,
 * on whichever comes first: no internet, an auth error, an 8-second timeout coroutine, or the
 * properties read that BrainCloudStats starts after a successful sign-in. When the app resumes
 * from pause, it re-initializes brainCloud and signs in again if the session was lost.
 */
using BrainCloud.JsonFx.Json;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using BrainCloud;

public class BrainCloudConnect : MonoBehaviour {

	private string m_authStatus = "Welcome to brainCloud";

	private float timeAuthenticateStarted;
	void Awake() 
	{
		DontDestroyOnLoad(gameObject);

		Debug.Log ("run in background default: " + Application.runInBackground);

		// Goes through Instance, which caches the first BrainCloudConnect found in the scene, so
		// that object is the one that runs StartConnection.
		Instance.StartConnection ();
	}

	/// <summary>
	/// Set when the main menu load starts. It stops loadNextSceneAfterConnector from running twice
	/// and stops TryAuthenticate from starting a new timeout.
	/// </summary>
	private bool didLeftBackendConnector = false;


	private void StartConnection()
	{
		Application.runInBackground = true;

		BrainCloudWrapper.Initialize();

		BrainCloudWrapper.GetBC().SetAuthenticationPacketTimeout(12);
		BrainCloudWrapper.GetBC().SetPacketTimeouts(new List<int>(){8, 10, 10});


		// When offline, sign-in is skipped entirely and the main menu loads at once.
		if(ConnectionChecker.isConnectedToInternet ())
		{
			TryAuthenticate();
		}
		else
		{
			Debug.Log ("NO INTERNET CONNECTION, SKIPPING BACKEND");

			loadNextSceneAfterConnector();
		}
	}


	private static BrainCloudConnect instance = null;

	public static BrainCloudConnect Instance 
	{
		get 
		{
			if (instance == null) 
			{
				instance =  FindObjectOfType(typeof(BrainCloudConnect)) as BrainCloudConnect;
				
				if (instance == null)
				{
					instance =  new GameObject("BrainCloudConnect").AddComponent<BrainCloudConnect>();

				} 
			
				DontDestroyOnLoad(instance.gameObject);
			}

			return instance;
		}
	}


	public IEnumerator checkIfTimeoutReached()
	{
		// Checks once per frame until 8 seconds after timeAuthenticateStarted. For example, a
		// start at 3.0 s loads the menu once Time.time reaches 11.0, unless
		// loadNextSceneAfterConnector has already stopped this coroutine.
		while (Time.time < timeAuthenticateStarted + 8)
		{
			yield return null;
		}

		loadNextSceneAfterConnector();
	}


	private void testLoad()
	{
		Application.LoadLevel (SceneManager.mainMenu);
	}




	public void TryAuthenticate() {


		AnalyticsController.reportBrainCloudAuthenticateTry();

		Debug.Log("Profile Id: " + BrainCloudWrapper.GetInstance().GetStoredProfileId());
		Debug.Log("Anonymous Id stored: " + !string.IsNullOrEmpty(BrainCloudWrapper.GetInstance().GetStoredAnonymousId()));

		m_authStatus = "Attempting to authenticate";

		BrainCloudWrapper.GetInstance().AuthenticateAnonymous(
			OnSuccess_Authenticate,
			OnError_Authenticate);

		// Stamped after the request is sent, so the 8-second timeout counts from this point.
		timeAuthenticateStarted = Time.time;

		// Started by name so StopCoroutine("checkIfTimeoutReached") can cancel it. Retries after a
		// resume run outside the connector scene and start no timeout.
		if(Application.loadedLevelName == SceneManager.backendConnector && !didLeftBackendConnector)
		StartCoroutine("checkIfTimeoutReached");
		
	}


	private void AppendLog(string log, bool error = false)
	{
		// Prepends, so the newest entry comes first in the status text.
		m_authStatus = "\n" + log +  "\n" + m_authStatus;
		if (error)
		{
			Debug.LogError(log);
		}
		else
		{
			Debug.Log(log);
		}
	}

	public void OnSuccess_Authenticate(string responseData, object cbObject)
	{
		AnalyticsController.reportBrainCloudAuthenticateSuccess();

		Application.runInBackground = true;

		m_authStatus = "Authenticate successful!";

		Debug.Log(m_authStatus);



		// A successful sign-in does not leave the connector scene here; the property-read
		// callbacks in BrainCloudStats do that.
		BrainCloudStats.Instance.ReadGlobalProperties();


	}

	public void OnError_Authenticate(int statusCode, int reasonCode, string responseData, object cbObject)
	{
		AppendLog(responseData);
		Debug.Log(m_authStatus);
		Debug.Log("<color='red'>Error authenticating : " + statusCode + "</color>");

		if(statusCode == 202)//if has wrong profile - reset stored one - to start anew
		{
			BrainCloudWrapper.GetInstance().ResetStoredAnonymousId();
			BrainCloudWrapper.GetInstance().ResetStoredProfileId();
		}

		AnalyticsController.reportBrainCloudAuthenticateError(statusCode);


		// An error outside the connector scene, such as a retry after a resume, changes no scene.
		if (Application.loadedLevelName == SceneManager.backendConnector)
			loadNextSceneAfterConnector();

	}


	public void loadNextSceneAfterConnector()
	{
		if (didLeftBackendConnector)
			return;

		didLeftBackendConnector = true;

		// Cancels the pending timeout so it cannot start a second load.
		StopCoroutine("checkIfTimeoutReached");

		Application.LoadLevel(SceneManager.mainMenu);
	}


	void OnApplicationPause(bool pause)
	{
		if (pause)
		{
		}
		else
		{

			// On resume only: re-initializes if needed, then retries sign-in only when the session
			// is no longer authenticated.
			if(!BrainCloudWrapper.GetBC().IsInitialized())
			{
				BrainCloudWrapper.Initialize();
			}


			if(!BrainCloudWrapper.GetBC().IsAuthenticated())
			{
				TryAuthenticate();
			}

		}
	}
}
