using UnityEngine;

/// <summary>
/// The loading scene's controller; Instance is null where no scene holds one.
/// </summary>
public class LoadingController : MonoBehaviour
{
	public static LoadingController Instance { get; private set; }

	void Awake()
	{
		Instance = this;
	}
}
