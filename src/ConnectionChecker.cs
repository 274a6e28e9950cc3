/*
 * Treats any network reachability, carrier data or local area, as being online.
 */
using UnityEngine;

public static class ConnectionChecker
{
	public static bool isConnectedToInternet()
	{
		return Application.internetReachability != NetworkReachability.NotReachable;
	}
}
