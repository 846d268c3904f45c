/*
 * Keeps app-wide settings and saved progress on the Manager object, which survives scene loads,
 * and switches scenes. A switch sends memRelease to the current scene script, stores the target in
 * strMoveSceneName and loads LoadScene, which then goes on to that target. getMainPanelScript must
 * run in each scene first, or gcMainPanelScript is still null.
 */
using UnityEngine;

/// <summary>
/// Manager に付くアプリ全体の情報とシーン遷移。シーンをまたいで残る。
/// </summary>
public class AppMng : MonoBehaviour {

  public string strNowSceneName;       // 現在のシーン
  public string strMoveSceneName;      // LoadScene の次に読むシーン
  public GameObject goMainPanel;       // [Main Camera]直下の[AnchorPanel]
  public GameObject goTmp;             // 作業用
  public bool bDebug;                  // デバッグモード
  public int iGalleryNum = 8;          // ギャラリー数
  public string[] strArrGalleryState;  // ギャラリー開放情報 ("1" で開放)
  public int iMaxStgNum = 8;           // ステージ数
  public int iPPClearStgNum;           // クリア済みステージ数

  Component gcMainPanelScript;         // 現在のシーンのスクリプト

  void Awake () {
    DontDestroyOnLoad(gameObject);
  }

  // メインパネルとシーンのスクリプトを取得
  public void getMainPanelScript() {
    goMainPanel = GameObject.Find("Main Camera").transform.FindChild("AnchorPanel").gameObject;
    // The script is found by its type name, so strNowSceneName must equal the class name of the
    // scene script.
    gcMainPanelScript = goMainPanel.GetComponent(strNowSceneName);
  }

  // シーン遷移 (LoadScene を経由する)
  public void setMoveScene(string strSceneName) {
    gcMainPanelScript.SendMessage("memRelease");
    strMoveSceneName = strSceneName;
    Application.LoadLevel("LoadScene");
  }

  // ボタンからのシーン遷移
  public void setMoveScene(string[] strArr) {
    setMoveScene(strArr[0]);
  }
}
