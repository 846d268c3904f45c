/*
 * Builds the stage select screen. After the usual manager lookup in Awake, Start creates
 * iMaxStgNum buttons under the main panel, each at the matching v3ArrStgPos entry. A stage at or
 * below the cleared count loads its Stg prefab; the rest load the Lock prefab.
 */
using UnityEngine;

public class StgSelectScene : MonoBehaviour {

  GameObject goMng;
  AppMng gcAppMng;
  AdsMng gcAdsMng;

   // ステージセレクトボタンの位置配置情報
  [SerializeField] Vector3[] v3ArrStgPos = new Vector3[] {
    new Vector3(0f, 260f, 0f),
    new Vector3(0f, 180f, 0f),
    new Vector3(0f, 100f, 0f),
    new Vector3(0f, 20f, 0f),
    new Vector3(0f, -60f, 0f),
    new Vector3(0f, -140f, 0f),
    new Vector3(0f, -220f, 0f),
    new Vector3(0f, -300f, 0f)
  };

  void Awake () {
    goMng = GameObject.FindGameObjectWithTag("Manager");
    gcAppMng = goMng.GetComponent<AppMng>();
    gcAdsMng = goMng.GetComponent<AdsMng>();
    gcAdsMng.setImIconView(false);
    gcAppMng.strNowSceneName = "StgSelectScene";
    gcAppMng.getMainPanelScript();
  }

  // 画面遷移後の初期処理
  void Start() {

    // クリア数分生成する
    for (int i = 0; i < gcAppMng.iMaxStgNum; i++) {
      // Example: with iPPClearStgNum 2, indices 0 to 2 load Stg1 to Stg3 and the rest are locked.
      // The i == 0 test keeps stage 1 open even with nothing cleared. v3ArrStgPos has 8 entries,
      // so iMaxStgNum above 8 indexes past the array.
      if (i == 0 || i <= gcAppMng.iPPClearStgNum) {
        gcAppMng.goTmp = MySystem.MyClass.setInstantiate("StgSelectScene/Stg" + (i + 1));
      } else {
        gcAppMng.goTmp = MySystem.MyClass.setInstantiate("StgSelectScene/Lock");
      }
      MySystem.MyClass.setParrent(ref gcAppMng.goTmp, ref gcAppMng.goMainPanel, new Vector3(1f,1f,1f), v3ArrStgPos[i]);
      gcAppMng.goTmp = null;
    }
  }

  public void memRelease() {
    v3ArrStgPos = null;
    gcAdsMng = null;
    gcAppMng = null;
    goMng = null;
  }
}
