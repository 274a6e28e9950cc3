using UnityEngine;



/// <summary>
/// Only exposes a toggleActive reference in the inspector. Its constructor and Awake are empty, so
/// it does nothing at runtime.
/// </summary>
public class testInitializer : MonoBehaviour
{
	public testInitializer()
	{
	}
	//
	//-------------------------------------------------------------------------------------//
	//


	public GameObject toggleActive;


	//
	//-------------------------------------------------------------------------------------//
	//


	private void Awake()
	{
	}
}
