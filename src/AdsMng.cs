/*
 * Passes requests to show or hide the icon ads, and to show an interstitial, straight on to the
 * static AdNetwork calls.
 */
using UnityEngine;

/// <summary>
/// 広告ネットワークへの窓口。
/// </summary>
public class AdsMng : MonoBehaviour {

  // アイコン広告の表示・非表示
  public void setImIconView(bool bView) {
    AdNetwork.setIconView(bView);
  }

  // インタースティシャル広告
  public void AdInterstitial() {
    AdNetwork.showInterstitial();
  }
}
