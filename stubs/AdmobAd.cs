// Stand-in for the AdMob interstitial ad plug-in: no ad service is reached; it prints what it would do.
using System;

public class AdmobAd
{
	static readonly AdmobAd instance = new AdmobAd();

	public static AdmobAd Instance()
	{
		return instance;
	}

	public void LoadInterstitialAd(bool isHiddenOnLoad)
	{
		Console.WriteLine("Interstitial ad requested");
	}

	public void ShowInterstitialAd()
	{
		Console.WriteLine("Interstitial ad shown");
	}
}
