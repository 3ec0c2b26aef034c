// Stands in for the Umeng analytics SDK (MobclickAgent): nothing is sent anywhere; each event is
// recorded in Events, in the order the game reported them.
using System.Collections.Generic;

public static class MobclickAgent
{
	public static readonly List<string> Events = new List<string>();

	public static void Event(string eventId)
	{
		lock (Events) Events.Add(eventId);
	}
}
