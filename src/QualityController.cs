using UnityEngine;

/// <summary>
/// The graphics quality the game runs at; higher is better.
/// </summary>
public class QualityController : MonoBehaviour
{
	public int QualityLevel;

	private static QualityController instance;

	public static QualityController Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType(typeof(QualityController)) as QualityController;

				if (instance == null)
				{
					instance = new GameObject("QualityController").AddComponent<QualityController>();
				}

				DontDestroyOnLoad(instance.gameObject);
			}

			return instance;
		}
	}
}
