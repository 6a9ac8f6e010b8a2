// Stand-ins for AdsInappManager and CrossPromotion, the ad services: each call prints one line
// saying what it would show, and shows nothing.
using System;
using UnityEngine;

public class AdsInappManager : MonoBehaviour {

	public void showInterstitialAd () => Console.WriteLine ("ad: interstitial");

	public void showVideoAd () => Console.WriteLine ("ad: video");
}

public class CrossPromotion : MonoBehaviour {

	public void showCPInterstatial () => Console.WriteLine ("cross promotion: interstitial");

	public void showCPIcon () => Console.WriteLine ("cross promotion: icon");
}
