using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// エンジンの stand-in は静的な状態を持つので、テストは順に実行する
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {

  // 端末の保存情報 (KEY=VALUE) を入れて起動し、LoadScene からタイトルまで進める
  static AppMng start(params string[] strArrPrefs) {
    Host.Reset();
    // There is no limit on the split, so a value containing '=' is cut short: "A=B=C" stores only
    // "B".
    foreach (string s in strArrPrefs) PlayerPrefs.SetString(s.Split('=')[0], s.Split('=')[1]);
    Application.LoadLevel("LoadScene");
    // Run(1) is exactly 32 frames, which is past the LoadScene transition, so the title is loaded
    // when the Manager is fetched.
    Host.Run(1);
    return GameObject.FindGameObjectWithTag("Manager").GetComponent<AppMng>();
  }

  static void tap(string strName) { GameObject.Find(strName).SendMessage("OnClick"); }

  // メインパネル直下の表示中オブジェクト
  static string shown() => string.Join(" ", GameObject.Find("AnchorPanel").transform.lstChild.Select(t => t.gameObject).Where(go => go.activeSelf).Select(go => go.name));

  [Fact]
  public void loadSceneLoadsTheTargetOrTopScene() {
    AppMng gcAppMng = start();
    Application.LoadLevel("LoadScene");
    // 0.4 s runs 12 frames (0.375 s), which is short of the switch; the next 0.2 s adds 6 frames,
    // reaching 0.5625 s, which is past it.
    Host.Run(0.4f);
    Assert.Equal("LoadScene", Application.loadedLevelName);
    Host.Run(0.2f);
    Assert.Equal("TopScene", Application.loadedLevelName);

    gcAppMng.strMoveSceneName = "StgSelectScene";
    Application.LoadLevel("LoadScene");
    Host.Run(1);
    Assert.Equal("StgSelectScene", Application.loadedLevelName);
  }

  [Fact]
  public void setMoveSceneReleasesTheSceneAndGoesThroughLoadScene() {
    AppMng gcAppMng = start();
    TopScene gcTop = GameObject.Find("AnchorPanel").GetComponent<TopScene>();
    gcAppMng.setMoveScene("GalleryScene");
    // memRelease must have cleared TopScene's private gcAppMng, which is read here by reflection.
    Assert.Null(typeof(TopScene).GetField("gcAppMng", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(gcTop));
    Assert.Equal("GalleryScene", gcAppMng.strMoveSceneName);
    Host.Run(0);
    Assert.Equal("LoadScene", Application.loadedLevelName);
    Host.Run(1);
    Assert.Equal("GalleryScene", Application.loadedLevelName);
  }

  [Theory]
  [InlineData(false)]
  [InlineData(true)]
  public void titleKeepsDebugObjectsOnlyInDebugMode(bool bDebug) {
    Host.Reset();
    Application.LoadLevel("LoadScene");
    // Run(0) builds only LoadScene and its Manager, so bDebug is set before the title is built in
    // the frames that follow.
    Host.Run(0);
    GameObject.FindGameObjectWithTag("Manager").GetComponent<AppMng>().bDebug = bDebug;
    Host.Run(1);
    Assert.Equal(bDebug, GameObject.Find("____Debug") != null);
    Assert.Equal(bDebug, GameObject.Find("____Init") != null);
  }

  [Fact]
  public void titleShowsAdsAndHelpAndMovesToOpeningAfter200Seconds() {
    // This counter is static and Host.Reset does not clear it, so it is zeroed here.
    AdNetwork.iInterstitialNum = 0;
    start();
    Assert.True(AdNetwork.bIconView);
    Assert.Equal(1, AdNetwork.iInterstitialNum);
    tap("BtnHelp");
    Assert.NotNull(GameObject.Find("Help"));
    tap("BtnHelpClose");
    Assert.Null(GameObject.Find("Help"));

    // 199 s is 6368 frames and stays on the title; the next 1.5 s adds 48 frames, enough to pass
    // 200 s and load OpeningScene before Run returns.
    Host.Run(199);
    Assert.Equal("TopScene", Application.loadedLevelName);
    Host.Run(1.5f);
    Assert.Equal("OpeningScene", Application.loadedLevelName);
  }

  [Fact]
  public void openingTapSkipsOnceAndPlaysTheRollToTheTitle() {
    start();
    Application.LoadLevel("OpeningScene");
    Host.Run(3);
    Assert.Equal("Prologue", shown());
    new GameObject("Tagged") { tag = "DestroySceneChange" };
    tap("Prologue");
    // The second tap must not add a second skip, so only one GameClearFadeInOut appears.
    tap("Prologue");
    Assert.Equal("Prologue GameClearFadeInOut", shown());
    Assert.False(GameObject.Find("GameClearFadeInOut").GetComponent<BoxCollider>().enabled);
    AudioSource asBgm = GameObject.Find("AnchorPanel").GetComponent<AudioSource>();

    // 1.05 s is 33 frames, before the tagged object is destroyed and the music starts; 0.1 s more
    // adds 3 frames and passes that point.
    Host.Run(1.05f);
    Assert.NotNull(GameObject.Find("Tagged"));
    Assert.False(asBgm.isPlaying);
    Host.Run(0.1f);
    Assert.Null(GameObject.Find("Tagged"));
    Assert.True(asBgm.isPlaying);
    Assert.Equal("bgm04", asBgm.clip.name);
    // Children are listed in the order in which they were last parented, which is why this order
    // differs from the one asserted before.
    Assert.Equal("GameClearFadeInOut Prologue CharaRool", shown());
    Host.Run(2);
    Assert.Equal("GameClearFadeInOut Prologue CharaRool Effect1", shown());
    Host.Run(1.3f);
    Assert.Equal("GameClearFadeInOut Prologue CharaRool", shown());
    Host.Run(9);
    Assert.Equal("GameClearFadeInOut Effect4 AllBlood", shown());
    // 17 秒を過ぎても 2 度目のスキップはない
    Host.Run(1.3f);
    Assert.Equal("OpeningScene", Application.loadedLevelName);
    Assert.Equal("GameClearFadeInOut Effect4 AllBlood", shown());
    Host.Run(2);
    Assert.Equal("TopScene", Application.loadedLevelName);
  }

  [Fact]
  public void openingSkipsByItselfAt17SecondsAndTheRollButtonGoesToTheTitle() {
    start();
    Application.LoadLevel("OpeningScene");
    // 16.9 s is 540 frames (16.875 s), just short of the automatic skip; 0.2 s more adds 6 frames,
    // reaching 17.0625 s.
    Host.Run(16.9f);
    Assert.Equal("Prologue", shown());
    Host.Run(0.2f);
    Assert.Equal("Prologue GameClearFadeInOut", shown());
    Host.Run(1.2f);
    tap("CharaRool");
    Host.Run(1);
    Assert.Equal("TopScene", Application.loadedLevelName);
  }

  [Fact]
  public void stageSelectOpensTheClearedStagesAndOneMore() {
    start("ClearStgNum=2");
    tap("BtnStgSelect");
    Host.Run(1);
    // With ClearStgNum=2, stages 1 and 2 open plus the next one, which leaves five of the eight as
    // Lock.
    Assert.Equal("BtnBack Stg1 Stg2 Stg3 Lock Lock Lock Lock Lock", shown());
    Assert.False(AdNetwork.bIconView);
    Transform[] tArrStg = GameObject.Find("AnchorPanel").transform.lstChild.Skip(1).ToArray();
    // BtnBack is skipped, and the stages step down 80 from y 260, so the eighth sits at 260 - 560
    // = -300.
    for (int i = 0; i < 8; i++) Assert.Equal(new Vector3(0f, 260f - 80f * i, 0f), tArrStg[i].localPosition);
  }

  [Theory]
  [InlineData("1 3 5", "BtnBack GalleryIcon1 GalleryIcon3 GalleryIcon5", "text1", true)]
  [InlineData("1 2 3 4 5 6 7", "BtnBack GalleryIcon1 GalleryIcon2 GalleryIcon3 GalleryIcon4 GalleryIcon5 GalleryIcon6 GalleryIcon7 GalleryIcon8", "text2", false)]
  public void galleryShowsTheUnlockedEntries(string strOpen, string strShown, string strText, bool bNoData) {
    // Each listed number becomes one GalleryStateN=1 preference, so "1 3 5" gives three keys.
    start(strOpen.Split(' ').Select(s => "GalleryState" + s + "=1").ToArray());
    tap("BtnGallery");
    Host.Run(1);
    Assert.Equal(strShown, shown());
    tap("GalleryIcon3");
    Assert.NotNull(GameObject.Find("GalleryDetail3"));
    Assert.Equal(strText, GameObject.Find("CharaText").GetComponent<UISprite>().spriteName);
    Assert.Equal(bNoData, GameObject.Find("NoData") != null);
    tap("BtnClose");
    Assert.Equal(strShown, shown());
  }

  [Theory]
  [InlineData(1136)]
  [InlineData(960)]
  public void screenFitStretchesTheHeightAndMovesThePanelsOnce(int iScreenHeight) {
    Host.Reset();
    Screen.height = iScreenHeight;
    GameObject goRoot = new GameObject("UI Root");
    UIRoot uiRoot = goRoot.AddComponent<UIRoot>();
    uiRoot.scalingStyle = UIRoot.Scaling.FixedSize;
    uiRoot.manualHeight = 960;
    GameObject goUp = new GameObject("Up");
    goUp.transform.localPosition = new Vector3(0f, 400f, 0f);
    GameObject goDown = new GameObject("Down");
    NGUIUtilScalableUIRoot gcFit = goRoot.AddComponent<NGUIUtilScalableUIRoot>();
    gcFit.goArrPanelUpAdjust = new[] { goUp };
    gcFit.goArrPanelDownAdjust = new[] { goDown };

    // 2 フレーム: パネルは 1 度だけ動く
    Host.Run(2f / 32);
    Assert.Equal(iScreenHeight, uiRoot.manualHeight);
    Assert.Equal(1, uiRoot.minimumHeight);
    Assert.Equal(int.MaxValue, uiRoot.maximumHeight);
    // For 1136 this is 272640 × 2/1136 − 272640 × 2/960 = 480 − 568 = −88, so Up should end at 312
    // and Down at 176; for 960 the offset is 0 and nothing moves.
    float fOffset = 272640 * (2f / iScreenHeight - 2f / 960);
    Assert.Equal(400f + fOffset, goUp.transform.localPosition.y);
    Assert.Equal(fOffset * -2, goDown.transform.localPosition.y);
  }

  /// <summary>
  /// The parameter is string[] because SendMessage finds the method by the argument's runtime type.
  /// </summary>
  class Receiver : MonoBehaviour {
    public string strGot;
    public void onTap(string[] strArr) { strGot = strArr[0]; }
  }

  [Fact]
  public void buttonSendsToAnotherObjectOrItsOwn() {
    Host.Reset();
    Receiver gcOther = new GameObject("Other").AddComponent<Receiver>();
    GameObject goBtn = new GameObject("Btn");
    Receiver gcSelf = goBtn.AddComponent<Receiver>();
    BtnMng gcBm = goBtn.AddComponent<BtnMng>();
    gcBm.strFunction = "onTap";
    gcBm.enTarget = EnBtnTarget.Other;
    gcBm.goTarget = gcOther.gameObject;
    gcBm.strArrParam = new[] { "other" };
    tap("Btn");
    // Self is not a case in OnClick's switch, so the message falls through to the button's own
    // object.
    gcBm.enTarget = EnBtnTarget.Self;
    gcBm.strArrParam = new[] { "self" };
    tap("Btn");
    Assert.Equal("other", gcOther.strGot);
    Assert.Equal("self", gcSelf.strGot);
  }
}
