// Stand-in for the ad SDK's caller: counts and prints the ads it is asked to show; no ad is shown.
using System;

public class AdsCalling {
	static AdsCalling instance;
	public static AdsCalling Instance => instance ?? (instance = new AdsCalling ());

	public int interstitials;
	public int crossPromotions;

	public void ShowInterstitial () {
		interstitials++;
		Console.WriteLine ("Ad: interstitial");
	}

	public void ShowCrossPromotion () {
		crossPromotions++;
		Console.WriteLine ("Ad: cross-promotion");
	}
}
