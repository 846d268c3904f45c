// Stand-in for the ad network's SDK, not the network: it shows nothing, keeps whether the icon ads
// are shown and how many interstitials were asked for, and logs each call.
using UnityEngine;

public static class AdNetwork {
  public static bool bIconView;
  public static int iInterstitialNum;

  public static void setIconView(bool bView) {
    bIconView = bView;
    Debug.Log("AdNetwork: icon ads " + (bView ? "shown" : "hidden"));
  }

  public static void showInterstitial() {
    iInterstitialNum++;
    Debug.Log("AdNetwork: interstitial asked for (" + iInterstitialNum + ")");
  }
}
