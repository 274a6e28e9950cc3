using UnityEngine;

/// <summary>
/// Spawns keys; counts how many were used.
/// </summary>
public class RandomSpawner : MonoBehaviour
{
	public int usedCount;

	public void addUsedCount(int count)
	{
		usedCount += count;
	}
}
