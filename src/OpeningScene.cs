/*
 * Plays the opening sequence. Awake adds the Prologue prefab to listObjPrologue under the main
 * panel and passes ctrlPrologueSkip to setBm. Start calls ctrlPrologueSkip after 17 seconds.
 * ctrlPrologueSkip runs its body only once, guarded by bPrologueEnd. It adds a fade overlay and
 * starts scPrologueSkip. That coroutine changes the BGM, removes objects tagged DestroySceneChange
 * and adds the character roll. It then shows four text effects in turn, replaces everything with
 * AllBlood, and finally asks AppMng to move to TopScene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class OpeningScene : MonoBehaviour {

  GameObject goMng;
  AppMng gcAppMng;
  PPMng gcPPMng;
  AdsMng gcAdsMng;

  // オープニングスキップ
  bool bPrologueEnd;

  // Object
  GameObject goFadeInOut;
  GameObject goTextEffect;
  /// <summary>
  /// Holds the prefabs added through addMODT. destroyPrologue destroys each entry's goObj and swaps
  /// in a new empty list.
  /// </summary>
  List<MyObjDataType> listObjPrologue = new List<MyObjDataType>();

  void Awake () {
    goMng = GameObject.FindGameObjectWithTag("Manager");
    gcAppMng = goMng.GetComponent<AppMng>();
    gcPPMng = goMng.GetComponent<PPMng>();
    gcAdsMng = goMng.GetComponent<AdsMng>();
    gcAppMng.strNowSceneName = "OpeningScene";
    gcAppMng.getMainPanelScript();

    MySystem.MyClass.addMODT( ref listObjPrologue       , "Prologue"      , "Opening/Prologue"      , false , false , false , false , false );
    MySystem.MyClass.setParrent( ref listObjPrologue , ref gcAppMng.goMainPanel, new Vector3(1f,1f,1f) , new Vector3(0f,0f,0f) );

    // Passes the method name ctrlPrologueSkip with the MainPanel target, so the skip can be
    // reached from here as well as from the timer in Start.
    MySystem.MyClass.setBm( ref listObjPrologue , "ctrlPrologueSkip" , EnBtnTarget.MainPanel , null , false );
  }

  IEnumerator Start() {

    yield return new WaitForSeconds(17f);
    // If a skip already happened before 17 seconds, the flag stops a second fade and coroutine.
    if (!bPrologueEnd) {
      ctrlPrologueSkip();
    }

  }

  public void ctrlPrologueSkip() {
    // Setting the flag first makes repeated taps, or the later timer call, do nothing.
    if (!bPrologueEnd) {
      bPrologueEnd = true;
      goFadeInOut = MySystem.MyClass.setInstantiate("GameScene/Common/GameClearFadeInOut");
      // The fade prefab must carry a BoxCollider, or GetComponent returns null and this line
      // throws.
      goFadeInOut.GetComponent<BoxCollider>().enabled = false;
      MySystem.MyClass.setParrent(ref goFadeInOut, ref gcAppMng.goMainPanel, new Vector3(1f,1f,1f), new Vector3(0f,0f,0f));

      // Started by name, so the string must match the coroutine method's name exactly.
      StartCoroutine("scPrologueSkip");
    }
  }

  IEnumerator scPrologueSkip() {

    // オープニング演出
      var fEffectTime       = 1.2f;    // エフェクト表示時間
      var fEffectWaitTime   = 1.5f;    // エフェクト間の待ち時間
    
      yield return new WaitForSeconds(1.1f);

        chgBgm("bgm04");

        MySystem.MyClass.setDestroyTargetTag("DestroySceneChange"); 
        // Runs after the tagged objects are destroyed, so their assets can be released.
        Resources.UnloadUnusedAssets();
      
        // 主線、カラクリ小隊ロール
        MySystem.MyClass.addMODT( ref listObjPrologue       , "CharaRool"     , "Opening/CharaRool"     , false , false , false , false , false );
        MySystem.MyClass.setParrent( ref listObjPrologue , ref gcAppMng.goMainPanel, new Vector3(1f,1f,1f) , new Vector3(0f,0f,0f) );

      MySystem.MyClass.setBm( ref listObjPrologue , "setMoveScene" , EnBtnTarget.Manager , new string[] {"TopScene"} , false ); // 画面を黒くなるの待ち途中に遷移してしまったのでフェードアウトより先に次画面を呼ぶ。

    yield return new WaitForSeconds(fEffectWaitTime);

      // s1
      goTextEffect = MySystem.MyClass.setInstantiate("Opening/Effect1");
      MySystem.MyClass.setParrent(ref goTextEffect, ref gcAppMng.goMainPanel, new Vector3(1f,1f,1f), new Vector3(0f,0f,0f));

    yield return new WaitForSeconds(fEffectTime);

      // goTextEffect holds one effect at a time. It is destroyed before the next Instantiate
      // overwrites the reference.
      destroyTextEffect();

    yield return new WaitForSeconds(fEffectWaitTime);

      // s2
      goTextEffect = MySystem.MyClass.setInstantiate("Opening/Effect2");
      MySystem.MyClass.setParrent(ref goTextEffect, ref gcAppMng.goMainPanel, new Vector3(1f,1f,1f), new Vector3(0f,0f,0f));

    yield return new WaitForSeconds(fEffectTime);

      destroyTextEffect();

    yield return new WaitForSeconds(fEffectWaitTime);

      // s3
      goTextEffect = MySystem.MyClass.setInstantiate("Opening/Effect3");
      MySystem.MyClass.setParrent(ref goTextEffect, ref gcAppMng.goMainPanel, new Vector3(1f,1f,1f), new Vector3(0f,0f,0f));

    yield return new WaitForSeconds(fEffectTime);

      destroyTextEffect();
      
    yield return new WaitForSeconds(fEffectWaitTime);

      // s4
      goTextEffect = MySystem.MyClass.setInstantiate("Opening/Effect4");
      MySystem.MyClass.setParrent(ref goTextEffect, ref gcAppMng.goMainPanel, new Vector3(1f,1f,1f), new Vector3(0f,0f,0f));

    yield return new WaitForSeconds(fEffectTime);

      // Destroys every object added so far, including Prologue and CharaRool, and leaves the list
      // empty. AllBlood therefore becomes its only entry.
      destroyPrologue();
      MySystem.MyClass.addMODT( ref listObjPrologue       , "AllBlood"   , "Opening/AllBlood"   , false , false , false , false , false );
      MySystem.MyClass.setParrent( ref listObjPrologue , ref gcAppMng.goMainPanel, new Vector3(1f,1f,1f) , new Vector3(0f,0f,0f) );
      
    yield return new WaitForSeconds(3f);

    // Total time here is about 1.1 + 4×1.5 + 4×1.2 + 3, which comes to 14.9 seconds after
    // the skip.
    gcAppMng.setMoveScene("TopScene");
  }

  public void destroyTextEffect() {
    Destroy(goTextEffect);
    goTextEffect = null;
  }

  public void destroyPrologue() {

    for (int i = 0; i < listObjPrologue.Count; i++) {
      Destroy(listObjPrologue[i].goObj);
    }
    listObjPrologue = new List<MyObjDataType>();
    Resources.UnloadUnusedAssets();
  }

  public void chgBgm (string strBgm) {
    // Needs an AudioSource on this GameObject. The clip is loaded from Resources/Audio/<name>, and
    // the as cast leaves it null if the asset is not an AudioClip or is not found.
    AudioSource asBgmObj              = gameObject.GetComponent<AudioSource>();
    asBgmObj.clip                     = Resources.Load("Audio/" + strBgm) as AudioClip;
    asBgmObj.Play();
  } 

  public void memRelease() {
    // The list is set to null here, so destroyPrologue cannot run after this call.
    listObjPrologue = null;
    bPrologueEnd = false;
    goFadeInOut = null;
    goTextEffect = null;
    gcPPMng = null;
    gcAdsMng = null;
    gcAppMng = null;
    goMng = null;
  }

}
