// Stand-in for the analytics service: keeps every event it is told and prints one line each.
using System;
using System.Collections.Generic;

public static class Tracker
{
	public static List<string> events = new List<string>();

	static void Keep(string line)
	{
		events.Add(line);
		Console.WriteLine("Tracker " + line);
	}

	// also serves the int callers
	public static void trackEvent(string cat, string action, string label, long value)
	{
		Keep("event " + cat + " / " + action + " / " + label + " / " + value);
	}

	public static void trackEvent(string cat, string action, string label)
	{
		Keep("event " + cat + " / " + action + " / " + label);
	}

	public static void trackPageView(string page)
	{
		Keep("page " + page);
	}

	public static void trackInAppPurchaseEvent(string id, int n)
	{
		Keep("inapp " + id + " / " + n);
	}
}
