/*
 * If a level is already active at Awake, loads it three seconds later through Invoke by method
 * name.
 */
using UnityEngine;



public class testLoading : MonoBehaviour
{
	public testLoading()
	{
	}
	private void Awake()
	{
		if (Levels.Instance.isLevelActive)
		{
			Invoke("loadSelectedLevel", 3.0f);
		}
	}

	private void loadSelectedLevel()
	{
		Levels.Instance.actualLoadSelectedLevel();
	}
}
