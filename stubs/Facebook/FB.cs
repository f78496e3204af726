// Stand-in for the Facebook SDK's FB class: nothing is sent anywhere; Init records that the SDK
// is initialised and calls its callback, ActivateApp has nothing to report to.
using System;

public static class FB
{
	public static bool IsInitialized;

	public static void Init(Action onInitComplete, Action<bool> onHideUnity, string authResponse)
	{
		IsInitialized = true;
		if (onInitComplete != null) onInitComplete();
	}

	public static void ActivateApp() { }
}
