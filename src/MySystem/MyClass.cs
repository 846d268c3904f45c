/*
 * Shared helpers that build UI from Resources prefabs. addMODT instantiates a prefab and appends a
 * MyObjDataType record to the list. setBm turns the object of the last record into a button, so it
 * has to follow the addMODT call it configures. setParrent places one object, or every listed
 * object, under a parent.
 */
using UnityEngine;
using System.Collections.Generic;

namespace MySystem {

  /// <summary>
  /// 共通処理
  /// </summary>
  public static class MyClass {

    // Resources のプレハブをシーンに生成
    public static GameObject setInstantiate(string strPath) {
      // Resources.Load gives null for a path it does not know, and instantiating null fails, so
      // strPath must name an existing prefab.
      return (GameObject)Object.Instantiate(Resources.Load(strPath));
    }

    // 親子付け (スケール、位置)
    public static void setParrent(ref GameObject go, ref GameObject goParent, Vector3 v3Scale, Vector3 v3Pos) {
      go.transform.parent = goParent.transform;
      go.transform.localScale = v3Scale;
      go.transform.localPosition = v3Pos;
    }

    // リストの全オブジェクトを親子付け
    public static void setParrent(ref List<MyObjDataType> list, ref GameObject goParent, Vector3 v3Scale, Vector3 v3Pos) {
      // Every object gets the same scale and local position, so all of them land on one spot until
      // they are moved.
      for (int i = 0; i < list.Count; i++) {
        GameObject go = list[i].goObj;
        setParrent(ref go, ref goParent, v3Scale, v3Pos);
      }
    }

    // プレハブを生成してリストに追加。フラグのコンポーネントを取得する
    public static void addMODT(ref List<MyObjDataType> list, string strName, string strPath, bool bBc, bool bBm, bool bUis, bool bTwp, bool bTwa) {
      MyObjDataType odt = new MyObjDataType();
      odt.strObjName = strName;
      odt.goObj = setInstantiate(strPath);
      // A component that is not flagged stays null, and so does a flagged one that the prefab
      // lacks.
      if (bBc) odt.bcObj = odt.goObj.GetComponent<BoxCollider>();
      if (bBm) odt.bmObj = odt.goObj.GetComponent<BtnMng>();
      if (bUis) odt.uisObj = odt.goObj.GetComponent<UISprite>();
      if (bTwp) odt.twpObj = odt.goObj.GetComponent<TweenPosition>();
      if (bTwa) odt.twaObj = odt.goObj.GetComponent<TweenAlpha>();
      list.Add(odt);
    }

    // リストの最後のオブジェクトをボタンにする
    public static void setBm(ref List<MyObjDataType> list, string strFunction, EnBtnTarget enTarget, string[] strArrParam, bool b) {
      GameObject go = list[list.Count - 1].goObj;
      BtnMng gcBm = go.GetComponent<BtnMng>();
      // A BtnMng already on the object is reused and overwritten, so the object never ends up with
      // a second one.
      if (!gcBm) gcBm = go.AddComponent<BtnMng>();
      gcBm.strFunction = strFunction;
      gcBm.enTarget = enTarget;
      gcBm.strArrParam = strArrParam;
    }

    // タグの付いたオブジェクトを全て破棄
    public static void setDestroyTargetTag(string strTag) {
      // Only active objects in the scene are found, so an inactive object with this tag is left
      // alone.
      foreach (GameObject go in GameObject.FindGameObjectsWithTag(strTag)) {
        Object.Destroy(go);
      }
    }
  }
}
