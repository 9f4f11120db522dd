// Stand-ins for the ad plugin (AdmobAd: keeps and prints the banner shown or hidden and the interstitials
// loaded, and shows no real ad) and the notification plugin (NotificationCenter: keeps and prints the posted names).
using System.Collections.Generic;
using UnityEngine;

public class AdmobAd
{
	static readonly AdmobAd instance = new AdmobAd();
	bool? bannerShown;

	public static AdmobAd Instance() => instance;

	internal void Reset() => bannerShown = null;

	public void LoadInterstitialAd() => Engine.Print("ad interstitial loaded");
	public void ShowBannerAd() => Banner(true);
	public void HideBannerAd() => Banner(false);

	void Banner(bool shown)
	{
		if (bannerShown != shown) Engine.Print(shown ? "ad banner shown" : "ad banner hidden");
		bannerShown = shown;
	}
}

public class NotificationCenter
{
	static readonly NotificationCenter center = new NotificationCenter();
	public readonly List<string> posted = new List<string>();

	public static NotificationCenter DefaultCenter() => center;

	public void PostNotification(Component sender, string name)
	{
		posted.Add(name);
		Engine.Print("notify " + name);
	}
}
