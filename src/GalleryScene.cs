/*
 * Builds the gallery screen. Awake takes AppMng, PPMng and AdsMng from the object tagged
 * "Manager", hides the icon ad and records the scene name. Start loads the unlock state through
 * PPMng and creates an icon prefab for each earlier entry marked "1", counting them in iOpenNum.
 * The final icon appears only when every earlier one is unlocked. setGalleryDetailOpen and
 * setGalleryDetailClose create and destroy a detail panel whose text depends on that same count,
 * and memRelease drops the references.
 */
using UnityEngine;

public class GalleryScene : MonoBehaviour {

  GameObject goMng;
  AppMng gcAppMng;
  PPMng gcPPMng;
  AdsMng gcAdsMng;
  int iOpenNum;

  GameObject goDetail;

  UIAtlas uiaCharaDetail;
  UISprite uisCharaText;
  UIAtlas uiaCharaText;
  GameObject goCharaNoText;

  // load
  void Awake () {
    goMng = GameObject.FindGameObjectWithTag("Manager");
    gcAppMng = goMng.GetComponent<AppMng>();
    gcPPMng = goMng.GetComponent<PPMng>();
    gcAdsMng = goMng.GetComponent<AdsMng>();
    gcAdsMng.setImIconView(false);
    gcAppMng.strNowSceneName = "GalleryScene";
    gcAppMng.getMainPanelScript();
  }

  // 画面遷移後の初期処理
  void Start() {

    // ギャラリー開放情報
    gcPPMng.getPPGalleryState();

    // データ初期生成
    for (int i = 0; i < gcAppMng.iGalleryNum - 1; i++) {
      // strArrGalleryState must already be filled by getPPGalleryState above. The loop covers only
      // indices 0 to iGalleryNum-2, and prefab names are 1-based, so index i loads
      // GalleryIcon(i+1).
      if (gcAppMng.strArrGalleryState[i] == "1") {
        gcAppMng.goTmp = MySystem.MyClass.setInstantiate("GalleryScene/GalleryIcon" + (i + 1));
        MySystem.MyClass.setParrent(ref gcAppMng.goTmp, ref gcAppMng.goMainPanel, new Vector3(1f,1f,1f), new Vector3(0f,0f,0f));
        iOpenNum++;
      }
    }
    // Example: with iGalleryNum 5, if all four states checked above are "1", iOpenNum reaches 4
    // and GalleryIcon5 is added as well.
    if (iOpenNum == gcAppMng.iGalleryNum - 1) {
      gcAppMng.goTmp = MySystem.MyClass.setInstantiate("GalleryScene/GalleryIcon" + gcAppMng.iGalleryNum);
      MySystem.MyClass.setParrent(ref gcAppMng.goTmp, ref gcAppMng.goMainPanel, new Vector3(1f,1f,1f), new Vector3(0f,0f,0f));
    }
    // goTmp on AppMng is a shared scratch slot, so it is cleared once the icons are parented.
    gcAppMng.goTmp = null;
  }

  public void setGalleryDetailOpen(string[] strArr) {
    // strArr[0] carries the detail number. int.Parse throws on non-numeric text, and the number
    // picks the GalleryDetail prefab name.
    int i = int.Parse(strArr[0]);

    goDetail = MySystem.MyClass.setInstantiate("GalleryScene/GalleryDetail" + i);
    MySystem.MyClass.setParrent(ref goDetail, ref gcAppMng.goMainPanel, new Vector3(1f,1f,1f), new Vector3(0f,0f,0f));
    // The prefab must have children named CharaText and NoData. If either is missing, FindChild
    // returns null and the .gameObject access throws.
    gcAppMng.goTmp = goDetail.transform.FindChild("CharaText").gameObject;
    uisCharaText = gcAppMng.goTmp.GetComponent<UISprite>();
    goCharaNoText = goDetail.transform.FindChild("NoData").gameObject;
    gcAppMng.goTmp = null;

    // Reuses the count made in Start. If everything before the last entry is unlocked, text2 is
    // shown and NoData is hidden; otherwise text1 is shown and NoData is visible.
    if (iOpenNum >= gcAppMng.iGalleryNum - 1) {
      uisCharaText.spriteName = "text2";
      goCharaNoText.SetActive(false);
    } else {
      uisCharaText.spriteName = "text1";
      goCharaNoText.SetActive(true);
    }
  }

  public void setGalleryDetailClose() {
    Destroy(goDetail);
    uiaCharaDetail = null;
    uisCharaText = null;
    uiaCharaText = null;
    goCharaNoText = null;
    goDetail = null;
    // Runs after the destroy and the nulling, so the detail's assets are no longer referenced and
    // can be released.
    Resources.UnloadUnusedAssets();
  }

  public void memRelease() {
    iOpenNum = 0;
    goCharaNoText = null;
    uiaCharaText = null;
    uisCharaText = null;
    uiaCharaDetail = null;
    goDetail = null;
    gcAdsMng = null;
    gcPPMng = null;
    gcAppMng = null;
    goMng = null;
  }
}
