// 起動: Unity の代わりに LoadScene を読み込み、フレームを回し、タップを届ける。
// 引数 KEY=VALUE は端末に保存済みの PlayerPrefs。標準入力は "wait 秒" と "tap オブジェクト名"。
using System;
using System.Linq;
using UnityEngine;

foreach (string strArg in args) {
  // The split happens at the first '=' only, so "A=B=C" stores "B=C" under A; an argument with no
  // '=' throws.
  string[] strArr = strArg.Split('=', 2);
  PlayerPrefs.SetString(strArr[0], strArr[1]);
}
Application.LoadLevel("LoadScene");
// Run(0) plays no frame but carries out the pending load, so LoadScene exists before the first
// show.
Host.Run(0);
show();

string strLine;
while ((strLine = Console.ReadLine()) != null) {
  string[] strArr = strLine.Split(' ', 2);
  if (strArr[0] == "wait") Host.Run(float.Parse(strArr[1]));
  // A name that is unknown or inactive finds null, and the tap is skipped.
  if (strArr[0] == "tap") GameObject.Find(strArr[1])?.SendMessage("OnClick");
  show();
}

// 読み込み中のシーンとメインパネル直下の表示中オブジェクト
static void show() {
  var goArr = GameObject.Find("AnchorPanel").transform.lstChild.Select(t => t.gameObject).Where(go => go.activeSelf);
  Console.WriteLine("[" + Application.loadedLevelName + "] " + string.Join(" ", goArr.Select(go => go.name)));
}
