using UnityEngine;

/// <summary>
/// Device checks for the social panels.
/// </summary>
public static class mobileIntegration {

	public static bool hasInternet() {
		return Application.internetReachability != NetworkReachability.NotReachable;
	}
}
