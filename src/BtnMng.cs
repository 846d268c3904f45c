/*
 * Turns a tap into a SendMessage call. OnClick picks the receiver from enTarget: the
 * Manager-tagged object, the Manager's current main panel, goTarget, or, for any other value, this
 * button's own object. It then sends strFunction with strArrParam as a single string-array
 * argument, or with no argument when strArrParam is null.
 */
using UnityEngine;

/// <summary>
/// ボタン。タップ (OnClick) で strFunction を実行先に送る。
/// </summary>
public class BtnMng : MonoBehaviour {

  public string strFunction;     // 実行する関数
  public EnBtnTarget enTarget;   // 実行先
  public GameObject goTarget;    // 実行先が Other の時のオブジェクト
  public string[] strArrParam;   // 引数 (なければ null)

  void OnClick () {
    GameObject go = gameObject;
    switch (enTarget) {
      case EnBtnTarget.Manager:
        go = GameObject.FindGameObjectWithTag("Manager");
        break;
      case EnBtnTarget.MainPanel:
        go = GameObject.FindGameObjectWithTag("Manager").GetComponent<AppMng>().goMainPanel;
        break;
      case EnBtnTarget.Other:
        go = goTarget;
        break;
    }
    if (strArrParam != null) {
      go.SendMessage(strFunction, strArrParam);
    } else {
      go.SendMessage(strFunction);
    }
  }
}
