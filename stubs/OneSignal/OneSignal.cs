// Stand-in for the OneSignal push SDK: nothing is registered anywhere; Init keeps the
// handler that a received notification would be handed to.
using System.Collections.Generic;

public static class OneSignal
{
	public delegate void NotificationReceived(string message, Dictionary<string, object> additionalData, bool isActive);

	public static NotificationReceived handler;

	public static void Init(string appId, string googleProjectNumber, NotificationReceived handler)
	{
		OneSignal.handler = handler;
	}
}
