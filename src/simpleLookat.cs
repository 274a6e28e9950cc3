/*
 * Turns this object to face the target every frame, after the other updates have run.
 */
using UnityEngine;

public class simpleLookat : MonoBehaviour
{
	public Transform target;	
	
	public simpleLookat()
	{
	}

	private void LateUpdate()
	{		
		transform.LookAt(target);
	}	
}
