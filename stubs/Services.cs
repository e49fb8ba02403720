// Stand-ins for services that are not rebuilt here: AdsManager (ad networks), playServicesScript
// (game services sign-in, leaderboard and achievements) and SocialNetworks (the phone's share
// sheet). Each logs the call and does nothing else.
using UnityEngine;

public class AdsManager
{
	public static AdsManager Instance = new AdsManager();

	public void hideBannerbottomcentre() { Debug.Log("Ads: hideBannerbottomcentre"); }
	public void hideBannertopcentre() { Debug.Log("Ads: hideBannertopcentre"); }
	public void hidesmartBannerbottom() { Debug.Log("Ads: hidesmartBannerbottom"); }
	public void showBannertopcentre() { Debug.Log("Ads: showBannertopcentre"); }
	public void showUnityAdmob() { Debug.Log("Ads: showUnityAdmob"); }
	public void ShowInterstitail() { Debug.Log("Ads: ShowInterstitail"); }
	public void Unity_AdmobRewardedVideoAd() { Debug.Log("Ads: Unity_AdmobRewardedVideoAd"); }
}

public static class playServicesScript
{
	public static void AddScoreToLeaderboard(string leaderboard, long score) { Debug.Log("Game services: score " + score + " to " + leaderboard); }
	public static void UnlockAchievement(string achievement) { Debug.Log("Game services: unlock " + achievement); }
}

public static class SocialNetworks
{
	public static void ShareURL(string title, string url) { Debug.Log("Share: " + title + " " + url); }
}
