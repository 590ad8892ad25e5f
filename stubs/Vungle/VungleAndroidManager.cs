// Stand-in for the Vungle Android plug-in's event hub: the ad start and end events.
using System;

public static class VungleAndroidManager
{
	public static event Action onVungleAdStartEvent, onVungleAdEndEvent;

	internal static void RaiseAdStart() {
		if(onVungleAdStartEvent != null) {
			onVungleAdStartEvent();
		}
	}

	internal static void RaiseAdEnd() {
		if(onVungleAdEndEvent != null) {
			onVungleAdEndEvent();
		}
	}
}
