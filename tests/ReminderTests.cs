using UnityEngine;
using Xunit;

// Job 20: the tutorial's start configures the push service, which sets the return reminders on the device.
public class ReminderTests : GameTest
{
	[Fact]
	public void RemindersAreSetAtStart()
	{
		Notifications.initialized = false;
		AndroidDevice.notifications.Clear();
		Restart();

		Assert.Equal(new[] { "notification_2dia", "notification_3dia", "notification_5dia", "notification_7dia", "notification_15dia" },
			AndroidDevice.notifications.ConvertAll(n => n.id));
		AndroidDevice.Notification first = AndroidDevice.notifications[0];
		Assert.Equal(2 * 86400, first.seconds);
		Assert.Equal(LocaleManager.getLiteral("notification_2day"), first.text);
		Assert.NotEqual("notification_2day", first.text);
	}
}
