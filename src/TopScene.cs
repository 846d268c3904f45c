/*
 * Title screen controller. Awake fetches the managers. Start destroys the ____Debug and ____Init
 * objects unless AppMng.bDebug is set, then shows the icon ad and requests an interstitial. Update
 * moves to OpeningScene after fIdleTime seconds. openHelp and closeHelp toggle the serialized help
 * object.
 */
using UnityEngine;

public class TopScene : MonoBehaviour {

  GameObject goMng;
  AppMng gcAppMng;
  PPMng gcPPMng;
  AdsMng gcAdsMng;

  [SerializeField] GameObject goHelp;       // ヘルプ

  // アイドル時間
  float fChkIdleTime = 0;   // 経過時間
  float fIdleTime = 200f;

  // load
  void Awake () {
    goMng = GameObject.FindGameObjectWithTag("Manager");
    gcAppMng = goMng.GetComponent<AppMng>();
    gcPPMng = goMng.GetComponent<PPMng>();
    gcAdsMng = goMng.GetComponent<AdsMng>();
    gcAppMng.strNowSceneName = "TopScene";
    gcAppMng.getMainPanelScript();
  }

  // 起動処理
  void Start () {

    // デバッグモードでなけばデバッグ処理を無効に
    if (!gcAppMng.bDebug) {
      Destroy(GameObject.Find("____Debug"));
      Destroy(GameObject.Find("____Init"));
    }
    gcAdsMng.setImIconView(true);
    gcAdsMng.AdInterstitial();
	}
	
  // 処理起動
	void Update () {
    // Counts seconds since the scene started; nothing in this class resets it.
    fChkIdleTime += Time.deltaTime;
    if (fIdleTime <= fChkIdleTime) {
      gcAppMng.setMoveScene("OpeningScene");
    }
	}

  // メモリ開放
  public void memRelease() {
    goHelp = null;
    gcPPMng = null;
    gcAppMng = null;
    goMng = null;
  }

  // 操作説明を見る
  public void openHelp() {
    // goHelp is assigned only in the Inspector, and memRelease nulls it, so this must not run
    // after memRelease.
    goHelp.SetActive(true);
  }

  // 操作説明を閉じる
  public void closeHelp() {
    goHelp.SetActive(false);
  }


}
