/*
 * An empty component: its constructor, Start and Update do nothing.
 */
using UnityEngine;

public class testChooseLevel : MonoBehaviour
{
	public testChooseLevel()
	{
	}
	private void Start()
	{		
	}
	
	private void Update()
	{		
	}
}
