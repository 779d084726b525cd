using UnityEngine;
using Xunit;

// The tutorial's start configures the push service, which sets the return reminders on the device;
// leaving the game with collect time bought sets the reminder that the collection is ending.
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

	[Fact]
	public void LeavingWithCollectTimeBoughtSetsTheCollectionEndingReminder()
	{
		PlayerPrefs.SetInt("tutorialState", 23);
		Restart();
		AndroidDevice.notifications.Clear();
		Run("pause", "resume");
		Assert.DoesNotContain(AndroidDevice.notifications, n => n.id == "notification_event_ending");

		God.diamonds.awardCash(150, true);
		Run("press UIGame.ShowPanelPerks", "press UIPerks.usePerk 0", "press UIGame.HidePanel", "pause");
		AndroidDevice.Notification ending = AndroidDevice.notifications.Find(n => n.id == "notification_event_ending");
		Assert.Equal(3600, ending.seconds);
		Assert.Equal(LocaleManager.getLiteral("mercs_notification_desc"), ending.text);
	}
}
