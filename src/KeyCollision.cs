using System.Collections.Generic;
using UnityEngine;

public class KeyCollision : MonoBehaviour
{
	public LayerMask		collisionMask;
	public bool				tagRequired;
	public string			tagIfRequired;
	public GameObject		eventReceiver;
	public string			methodName;
	public Interaction	keyInteraction;
	public List<EventReceiverData>	otherObjectsToCall;
	public RandomSpawner	spawner;			// If set, addUsedCount is called on the spawner every time a key is picked up
	public bool				isActive = true;

	public List<GameObject> objectsToDestroyOnCollect;

	//--------------------------------------------------------------//

	public void OnTriggerEnter(Collider col)
	{
		// Fires once per overlapping collider; the whole pickup runs only for layers in
		// collisionMask and only while isActive, which the pickup clears so a key is collected once
		// even before the deferred destroy.
		int colObjectsLayer = col.gameObject.layer;
		Transform parent = transform.parent;

		// only do things with objects in layer mask
		if (isActive && ((1 << colObjectsLayer) & collisionMask.value) != 0)
		{
			isActive = false;

			// Falls back to a RandomSpawner on the direct parent when none is assigned, and caches
			// it in the field for later calls.
			if (spawner == null && parent != null)
			{
				spawner = parent.gameObject.GetComponent<RandomSpawner>();
			}

			if (spawner)
			{
				spawner.addUsedCount(1);
			}
			
			// send event if needed
			if (eventReceiver != null)
			{
				StaticHelpers.SendCustomMessage(eventReceiver, methodName, gameObject);
			}

			if (otherObjectsToCall != null)
			{
				int objectsCount = otherObjectsToCall.Count;

				// Null entries in the list are skipped, so gaps left in the inspector do no harm.
				for (int i = 0 ; i < objectsCount; ++i)
				{
				  if (otherObjectsToCall[i] != null)
					{
						StaticHelpers.SendCustomMessage(otherObjectsToCall[i].receiver, otherObjectsToCall[i].method, gameObject);
					}
				}
			}

			if (objectsToDestroyOnCollect != null && objectsToDestroyOnCollect.Count > 0)
			{
				for (int i = 0; i < objectsToDestroyOnCollect.Count; i++)
				{
					if (objectsToDestroyOnCollect[i] != null)
					{
						Destroy(objectsToDestroyOnCollect[i]);
					}
				}
			}

			// activate interaction
			if (keyInteraction != null)
			{
				keyInteraction.activateInteraction();
			}

			// destroy myself
			Destroy (gameObject);
		}
	}
}
