/*
 * While activated, pushes along the world Z axis every rigidbody that stays in this trigger and
 * whose layer is in the mask. Activation comes from Start or from outside calls.
 */
using UnityEngine;

public class RepulseObjects : MonoBehaviour
{
	public bool shouldAddVelocity;
	public float velocityValueToSet;

	public bool shouldAddForce;
	public float force;

	public LayerMask affectedLayersMask;

	public bool activeOnStart;

	private bool activated;

	//--------------------------------------------//

	private void	Start()
	{
		if (activeOnStart)
		{
			activateCollisionHandling();
		}
	}

	//--------------------------------------------//

	public void	activateCollisionHandling()
	{
		activated = true;
	}
	
	public void	deactivateCollisionHandling()
	{
		activated = false;
	}

	//--------------------------------------------//

	public void	OnTriggerStay(Collider other)
	{
		if (!activated)
		{
			return;
		}

		if (IsInLayerMask(other.gameObject))
		{
			Rigidbody rb = other.rigidbody;
		
			if (rb != null)
			{
				if (shouldAddForce)
				{
					// Points along world negative Z and is applied on every physics step the body
					// stays inside.
					rb.AddForce(-force * Vector3.forward);
				}

				if (shouldAddVelocity)
				{
					// Replaces the whole velocity, so sideways and vertical motion is dropped. It
					// runs after the force when both are set.
					rb.velocity = Vector3.forward * velocityValueToSet;
				}
			}
		}
	}

	bool IsInLayerMask(GameObject obj)
	{
		// Tests a single bit: layer 9 checks bit 1 << 9 = 512 of the mask.
		return ((affectedLayersMask.value & (1 << obj.layer)) > 0);
	}
}
