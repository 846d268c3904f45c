// Stand-in for the scenes and prefabs made in the Unity editor: blank placeholders holding only the
// objects, names, tags and components that the scripts look up, built when Application.LoadLevel
// or Resources.Load asks for them.
using System.Collections.Generic;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;

public static class Placeholders {

  static readonly Regex rxPrefab = new Regex(@"^(GalleryScene/Gallery(Icon|Detail)[1-8]|StgSelectScene/(Stg[1-8]|Lock)|Opening/(Prologue|CharaRool|Effect[1-4]|AllBlood)|GameScene/Common/GameClearFadeInOut)$");

  // シーン: Manager (残っていなければ)、UI Root / Main Camera / AnchorPanel、シーンのスクリプト
  public static void buildScene(string strName) {
    if (!GameObject.FindGameObjectWithTag("Manager")) {
      GameObject goMng = new GameObject("Manager") { tag = "Manager" };
      goMng.AddComponent<AppMng>();
      goMng.AddComponent<PPMng>();
      goMng.AddComponent<AdsMng>();
    }
    GameObject goRoot = new GameObject("UI Root");
    UIRoot uiRoot = goRoot.AddComponent<UIRoot>();
    uiRoot.scalingStyle = UIRoot.Scaling.FixedSize;
    uiRoot.manualHeight = 960;
    goRoot.AddComponent<NGUIUtilScalableUIRoot>();
    GameObject goPanel = child("AnchorPanel", child("Main Camera", goRoot));

    GameObject goHelp = null;
    if (strName == "TopScene") {
      new GameObject("____Debug");
      new GameObject("____Init");
      btn(child("BtnStgSelect", goPanel), "setMoveScene", EnBtnTarget.Manager, "StgSelectScene");
      btn(child("BtnGallery", goPanel), "setMoveScene", EnBtnTarget.Manager, "GalleryScene");
      btn(child("BtnHelp", goPanel), "openHelp", EnBtnTarget.MainPanel);
      goHelp = child("Help", goPanel);
      btn(child("BtnHelpClose", goHelp), "closeHelp", EnBtnTarget.MainPanel);
      goHelp.SetActive(false);
    }
    if (strName == "StgSelectScene" || strName == "GalleryScene") {
      btn(child("BtnBack", goPanel), "setMoveScene", EnBtnTarget.Manager, "TopScene");
    }
    if (strName == "OpeningScene") goPanel.AddComponent<AudioSource>();

    // The scene script's Awake runs inside AddComponent, before set below fills in its serialized
    // fields; Unity fills those in before Awake.
    Component gcScene = goPanel.AddComponent(System.Type.GetType(strName));
    // エディタで設定する [SerializeField] の値
    if (strName == "TopScene") set(gcScene, "goHelp", goHelp);
    if (strName == "LoadScene") set(gcScene, "fWaitSecound", 0.5f);
  }

  // プレハブ (シーンの外) とクリップ。ないパスは null
  public static Object load(string strPath) {
    if (strPath == "Audio/bgm04") return new AudioClip { name = "bgm04" };
    // Each call builds a new object, while Unity's Resources.Load returns the same loaded asset
    // every time.
    if (!rxPrefab.IsMatch(strPath)) return null;
    GameObject go = new GameObject(strPath.Substring(strPath.LastIndexOf('/') + 1)) { bAsset = true };
    if (go.name.StartsWith("GalleryIcon")) btn(go, "setGalleryDetailOpen", EnBtnTarget.MainPanel, go.name.Substring(11));
    if (go.name.StartsWith("GalleryDetail")) {
      child("CharaText", go).AddComponent<UISprite>();
      child("NoData", go);
      btn(child("BtnClose", go), "setGalleryDetailClose", EnBtnTarget.MainPanel);
    }
    if (go.name == "GameClearFadeInOut") go.AddComponent<BoxCollider>();
    return go;
  }

  static GameObject child(string strName, GameObject goParent) {
    GameObject go = new GameObject(strName);
    go.transform.parent = goParent.transform;
    return go;
  }

  static void btn(GameObject go, string strFunction, EnBtnTarget enTarget, params string[] strArrParam) {
    List<MyObjDataType> list = new List<MyObjDataType> { new MyObjDataType { goObj = go } };
    MySystem.MyClass.setBm(ref list, strFunction, enTarget, strArrParam.Length > 0 ? strArrParam : null, false);
  }

  static void set(Component gc, string strField, object oValue) {
    gc.GetType().GetField(strField, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(gc, oValue);
  }
}
