/*
 * Interim loading screen. Awake does the usual manager lookup and hides the icon ad. Start waits
 * fWaitSecound seconds and then loads the scene named in AppMng.strMoveSceneName, or TopScene when
 * that name is null.
 */
using UnityEngine;
using System.Collections;

public class LoadScene : MonoBehaviour {

  GameObject goMng;
  AppMng gcAppMng;
  AdsMng gcAdsMng;

  // 待ち時間
  [SerializeField] float fWaitSecound;

  void Awake () {
    goMng = GameObject.FindGameObjectWithTag("Manager");
    gcAppMng = goMng.GetComponent<AppMng>();
    gcAdsMng = goMng.GetComponent<AdsMng>();
    gcAdsMng.setImIconView(false);
    gcAppMng.strNowSceneName = "LoadScene";
    gcAppMng.getMainPanelScript();
  }

  // コルーチンによる待ちメイン処理
  IEnumerator Start() {

    yield return new WaitForSeconds( fWaitSecound );
    if ( gcAppMng.strMoveSceneName != null )
    {
      Application.LoadLevel( gcAppMng.strMoveSceneName );
    }
    else
    {
      Application.LoadLevel( "TopScene" );
    }
  }
}
