using UnityEngine;

public static class StaticHelpers
{
	public static void Log(string text)
	{
		Debug.Log(text);
	}

	/// <summary>
	/// Calls method on every script of receiver, passing sender.
	/// </summary>
	public static void SendCustomMessage(GameObject receiver, string method, GameObject sender)
	{
		receiver.SendMessage(method, sender);
	}
}
