// Stand-in for the push-notification service: configuring it sets up the device's local reminders
// through the game's Notifications class and the Android device stand-in.
using System;
using UnityEngine;

public class ServerNotifications : MonoBehaviour
{
	public void configurePushNotifications()
	{
		AndroidJavaObject activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
		Notifications.inicializar(activity);
		Console.WriteLine("ServerNotifications push configured");
	}
}
