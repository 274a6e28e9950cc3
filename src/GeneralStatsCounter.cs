using UnityEngine;

/// <summary>
/// Counts play time and app activations, and reports the time milestones passed.
/// </summary>
public class GeneralStatsCounter : MonoBehaviour
{
	private bool counting;
	private bool analyticsEnabled;

	private static GeneralStatsCounter instance;

	public static GeneralStatsCounter Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType(typeof(GeneralStatsCounter)) as GeneralStatsCounter;

				if (instance == null)
				{
					instance = new GameObject("GeneralStatsCounter").AddComponent<GeneralStatsCounter>();
				}

				DontDestroyOnLoad(instance.gameObject);
			}

			return instance;
		}
	}

	/// <summary>
	/// The start counts as an app activation.
	/// </summary>
	public void StartStatsCounter()
	{
		counting = true;
		PrefsKeysMain.addTotalAppActiveCnt(1);
	}

	public void enableAnalytics(bool enabled)
	{
		analyticsEnabled = enabled;
	}

	public void addTotalGoldBought(int gold)
	{
		PrefsKeysMain.addTotalGoldBought(gold);
	}

	public void addTotalGemsBought(int gems)
	{
		PrefsKeysMain.addTotalGemsBought(gems);
	}

	void Update()
	{
		if (!counting)
		{
			return;
		}

		PrefsKeysMain.addTotalTimePlayed(Time.deltaTime);

		if (analyticsEnabled)
		{
			int lastMilestone = PrefsKeysMain.getLastTimeMilestone();

			if (TimeMilestones.getNextMilestonePassed(lastMilestone, (int)PrefsKeysMain.getTotalTimePlayed()))
			{
				PrefsKeysMain.setLastTimeMilestone(lastMilestone + 1);
				AnalyticsController.reportTimeMilestone(lastMilestone + 1);
			}
		}
	}

	/// <summary>
	/// Each return to the app counts as an activation.
	/// </summary>
	void OnApplicationPause(bool pause)
	{
		if (!pause && counting)
		{
			PrefsKeysMain.addTotalAppActiveCnt(1);
		}
	}
}
