/*
 * Lazily finds or creates one persistent GameState holding the pause and time-challenge flags that
 * other scripts share.
 */
using UnityEngine;

/// <summary>
/// The state of the game being played.
/// </summary>
public class GameState : MonoBehaviour
{
	public bool pausedGame;
	public bool timeChallenge;
	public bool timeChallengeStarting;

	private static GameState instance;

	public static GameState Instance
	{
		get
		{
			if (instance == null)
			{
				// An instance already in a scene is adopted before a new one is made.
				instance = FindObjectOfType(typeof(GameState)) as GameState;

				if (instance == null)
				{
					instance = new GameObject("GameState").AddComponent<GameState>();
				}

				DontDestroyOnLoad(instance.gameObject);
			}

			return instance;
		}
	}
}
