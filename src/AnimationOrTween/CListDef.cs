/*
 * Declares the shared data types the scenes rely on. EnBtnTarget picks which level of the
 * hierarchy a button action runs on. IIDataType and MyObjDataType are plain structs that bundle a
 * name, a GameObject and that object's NGUI, collider and tween components. The AnimationOrTween
 * enums cover tween direction, disable and enable conditions, and triggers. IAidCallback takes one
 * JSON string parameter.
 */
using UnityEngine;

// 実行コントロール系
  [System.Serializable] // インスペクターで参照できる様に
  // ボタン等で「実行先がどの階層かを指定させたい場合」に使用する。
  public enum EnBtnTarget
  {
    Manager,    // 各シーンに作成している[Manager]
    MainPanel,  // [Main camera]直下の[AnchorPanel]
    Other,      // 上記２つ以外
    Self        // 参照しない
  }

  // IIDataType
  public struct IIDataType
  {
    public string strItemName;
    public bool bChoice;
    public GameObject goIIObj;
    public GameObject goIIChoiceBg;
    public Vector3 v3IIPos;
  }
// 実行コントロール系

// 情報ラッパー系
  // GameObject管理クラス MyObjDataType
  public struct MyObjDataType
  {
    /// <summary>
    /// MyObjDataType is a value type, so reading an element from a List gives a copy, and changing
    /// that copy's fields does not change the stored entry.
    /// </summary>
    public string strObjName;
    public GameObject goObj;
    public BoxCollider   bcObj;
    public BtnMng        bmObj;
    public UISprite      uisObj;
    public TweenPosition twpObj;
    public TweenAlpha    twaObj;
  }
// 情報ラッパー系


namespace AnimationOrTween
{
  public enum Direction
  {
    /// <summary>
    /// Reverse and Forward are -1 and 1, opposites around Toggle at 0.
    /// </summary>
    Reverse = -1,
    Toggle = 0,
    Forward = 1,
  }

  public enum DisableCondition
  {
    /// <summary>
    /// Uses the same -1, 0, 1 signs as Direction, with zero meaning no disabling.
    /// </summary>
    DisableAfterReverse = -1,
    DoNotDisable = 0,
    DisableAfterForward = 1,
  }

  public enum EnableCondition
  {
    DoNothing = 0,
    EnableThenPlay = 1,
  }

  public enum Trigger
  {
    OnClick,
    OnHover,
    OnPress,
    OnHoverTrue,
    OnHoverFalse,
    OnPressTrue,
    OnPressFalse,
    OnActivate,
    OnActivateTrue,
    OnActivateFalse,
    OnDoubleClick,
    OnSelect,
    OnSelectTrue,
    OnSelectFalse,
  }
}

/// <summary>
/// mm共通コールバックインターフェイス
/// </summary>
public interface IAidCallback
{
  //////////////////////////////////////////////////
  // 関数名	: CallbackAction
  // 処理概要	: mmSDK共通コールバックアクション
  // 引数	: iJsonParameters　イベントパラメータ
  // 戻り値	: なし
  //////////////////////////////////////////////////
  void CallbackAction(string iJsonParameters);
}
