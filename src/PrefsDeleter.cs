/*
 * Wipes every PlayerPrefs key once, when Start first runs on its object.
 */
using UnityEngine;

public class PrefsDeleter : MonoBehaviour
{	
	public PrefsDeleter()
	{
	}
		
	private void Start()
	{
		// delete all preferences
		PlayerPrefs.DeleteAll();
	}
	
	private void Update()
	{
	}
}
