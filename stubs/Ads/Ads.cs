// A plain stand-in for the ad and analytics services: it logs what it is asked to show or record. The rewarded
// video is always there; as it ends, it hands the reward on to the game.
using UnityEngine;

public enum Placement {
	main_menu
}

public static class AdManager {
	public static void ShowRotationAd(Placement placement) {
		Debug.Log("Ad: rotation ad at " + placement);
	}
}

public static class AskingPointHandler {
	public static void AskingPoint_EventLog(string eventName) {
		Debug.Log("Analytics: " + eventName);
	}
}

public class AdsAPI {
	public static AdsAPI Instance { get; } = new AdsAPI();

	public bool VungleIsVideoAvailable() {
		return true;
	}

	public void VungleShowIncentiveVideo() {
		Debug.Log("Ad: rewarded video played");
		GUIManager.Instance.PlayVideo();
	}

	public void UpsightShowAd(string placement) {
		Debug.Log("Ad: " + placement);
	}

	public void ShowAllAds(string placement) {
		Debug.Log("Ad: interstitial at " + placement);
	}
}
