using UnityEngine;

/// <summary>
/// A method to send and the object that gets it.
/// </summary>
[System.Serializable]
public class EventReceiverData
{
	public GameObject receiver;
	public string method;
}
