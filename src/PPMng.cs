/*
 * Reads saved progress into the AppMng on the same object. The cleared-stage count is read at
 * Awake. On request, one gallery flag is read for each index from 1 to iGalleryNum and stored
 * 0-based, so key GalleryState3 goes to element 2.
 */
using UnityEngine;

/// <summary>
/// PlayerPrefs の保存情報を AppMng に読み込む。
/// </summary>
public class PPMng : MonoBehaviour {

  AppMng gcAppMng;

  void Awake () {
    gcAppMng = GetComponent<AppMng>();
    // クリア済みステージ数
    gcAppMng.iPPClearStgNum = PlayerPrefs.GetInt("ClearStgNum", 0);
  }

  // ギャラリー開放情報 ("1" で開放、未保存は "0")
  public void getPPGalleryState() {
    gcAppMng.strArrGalleryState = new string[gcAppMng.iGalleryNum];
    for (int i = 0; i < gcAppMng.iGalleryNum; i++) {
      gcAppMng.strArrGalleryState[i] = PlayerPrefs.GetString("GalleryState" + (i + 1), "0");
    }
  }
}
