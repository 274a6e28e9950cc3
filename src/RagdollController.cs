/*
 * Turns a character into a ragdoll by handing its body-part rigidbodies to gravity and physics,
 * enabling their colliders and disabling the Animation.
 */
using UnityEngine;

public class RagdollController : MonoBehaviour
{
	private const float FORCE = 10f;

	//--------------------------------------------//

	public Animation	_animation;
	public Rigidbody[] bodyPartsRigidbodies;
	public Collider[]	bodyPartsCollider;

	public bool TEST;

	//--------------------------------------------//

	private void Start()
	{
		// Overwrites any Animation assigned in the inspector with this object's own component.
		_animation	=	animation;
	}
	private void Update ()
	{
		if (TEST)
		{
			switchToRagdollMode();
		}
	}

	public void switchToRagdollMode()
	{
		for (int i = 0; i < bodyPartsRigidbodies.Length; i++)
		{
			bodyPartsRigidbodies[i].isKinematic = false;
			bodyPartsRigidbodies[i].useGravity = true;
		}

		for (int i = 0; i < bodyPartsCollider.Length; i++)
		{
			bodyPartsCollider[i].enabled = true;
		}

		// disable animation
		_animation.enabled = false;
	}
}
