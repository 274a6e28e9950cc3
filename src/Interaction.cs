using UnityEngine;

/// <summary>
/// Something the player can interact with once it is active.
/// </summary>
public class Interaction : MonoBehaviour
{
	public bool isActive;

	public void activateInteraction()
	{
		isActive = true;
	}
}
