using UnityEngine;

/// <summary>
/// The feedback popup with its label, and the loading bar.
/// </summary>
public class InfoFeedback : MonoBehaviour
{
	public UILabel label;

	public bool feedbackShown;
	public bool loadingBarShown;

	private float loadingBarHideTime;

	private GameObject closeReceiver;
	private string closeMethod;

	private GameObject connectionReceiver;
	private string connectionOnMethod;
	private string connectionOffMethod;
	private float connectionCheckTime;

	private static InfoFeedback instance;

	public static InfoFeedback Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType(typeof(InfoFeedback)) as InfoFeedback;

				if (instance == null)
				{
					instance = new GameObject("InfoFeedback").AddComponent<InfoFeedback>();
				}

				DontDestroyOnLoad(instance.gameObject);
			}

			return instance;
		}
	}

	void Awake()
	{
		label = GetComponentInChildren<UILabel>();

		if (label == null)
		{
			label = gameObject.AddComponent<UILabel>();
		}
	}

	/// <summary>
	/// Shows text, and the gold and gems given when they are not 0.
	/// </summary>
	public void showFeedback(string text, int gold, int gems)
	{
		label.text = text;

		if (gold != 0)
		{
			label.text += "\n+" + gold + " gold";
		}

		if (gems != 0)
		{
			label.text += "\n+" + gems + " gems";
		}

		feedbackShown = true;
		Debug.Log("InfoFeedback: " + label.text.Replace("\n", " "));
	}

	/// <summary>
	/// method is sent to receiver when the feedback shown is closed.
	/// </summary>
	public void setReceiverOnFeedbackClose(GameObject receiver, string method)
	{
		closeReceiver = receiver;
		closeMethod = method;
	}

	/// <summary>
	/// The feedback's close button.
	/// </summary>
	public void closeFeedback()
	{
		feedbackShown = false;

		GameObject receiver = closeReceiver;
		closeReceiver = null;

		if (receiver != null && !string.IsNullOrEmpty(closeMethod))
		{
			StaticHelpers.SendCustomMessage(receiver, closeMethod, gameObject);
		}
	}

	/// <summary>
	/// Shows the loading bar for loadingTime, then sends onMethod or offMethod to receiver.
	/// </summary>
	public void checkInternetConnection(GameObject receiver, string onMethod, string offMethod, float loadingTime)
	{
		connectionReceiver = receiver;
		connectionOnMethod = onMethod;
		connectionOffMethod = offMethod;
		connectionCheckTime = Time.time + loadingTime;

		showLoadingBar(loadingTime);
	}

	/// <summary>
	/// The loading bar hides itself after seconds.
	/// </summary>
	public void showLoadingBar(float seconds)
	{
		loadingBarShown = true;
		loadingBarHideTime = Time.time + seconds;
	}

	public void inHouseAdBannerPressed()
	{
		InHouseAdController.Instance.bannerPressed();
	}

	void Update()
	{
		if (loadingBarShown && Time.time >= loadingBarHideTime)
		{
			loadingBarShown = false;
		}

		if (connectionReceiver != null && Time.time >= connectionCheckTime)
		{
			GameObject receiver = connectionReceiver;
			connectionReceiver = null;

			StaticHelpers.SendCustomMessage(receiver, ConnectionChecker.isConnectedToInternet() ? connectionOnMethod : connectionOffMethod, gameObject);
		}
	}
}
