/*
 * Runs every frame to keep the UIRoot on this object in FixedSize mode. Its manualHeight is raised
 * whenever the screen is relatively taller than manualWidth:manualHeight, so the full design width
 * stays visible, and its height limits are pinned. When panels are listed in the up or down
 * arrays, it compares the expected root scale, 2 / activeHeight, with the transform's current
 * scale. If they differ, it shifts those panels vertically in proportion to the difference. ratio
 * reports screen height over the UIRoot's manual height, or 1 when no UIRoot is present.
 */
using UnityEngine;

public class NGUIUtilScalableUIRoot : MonoBehaviour {
	UIRoot gcUiRoot;
	public int manualWidth = 640;
	public int manualHeight = 960;
	public GameObject[] goArrPanelUpAdjust = new GameObject[0];
	public GameObject[] goArrPanelDownAdjust = new GameObject[0];

	public float ratio
	{
		get
		{
			if ( ! gcUiRoot )
				return 1f;
			// Update overwrites manualHeight, so after it runs this is screen height over the
			// fitted height. Example: 2160 / 1280 gives 1.6875.
			return (float)Screen.height / gcUiRoot.manualHeight;
		}
	}
	
	void Awake()
	{
		gcUiRoot = GetComponent<UIRoot>();
	}
	
	void Update()
	{
		// UIの設定値確認ここから---------------------------------------

		if ( ! gcUiRoot || manualWidth <= 0 || manualHeight <= 0 )
			return;

		// 現在のUI変更のために必要なratioを算出する必要変数に入れる。
		var fitHeight = manualHeight;
		// WidthはFixedSize定義基準なので、Heightを修正する。
		var aspect = (float)(Screen.height * manualWidth) / (Screen.width * manualHeight);

		// widthが大きい場合、heightをaspect分大きくする。(これをやらないとheightに合わせられて全体が小さくなる。
		if ( aspect > 1f )
		{
			// 現在の倍率分高さを広げる。
			fitHeight = (int)(fitHeight * aspect);
		}

		// 取得した数値からUIに反映する。
		// UIサイズをfixedsize(スケールなし)に設定する。
		if ( gcUiRoot.scalingStyle != UIRoot.Scaling.FixedSize )
		{
			// aspect compares screen height-to-width with the design's. Example: with a 640x960
			// design on a 1080x2160 screen, (2160*640)/(1080*960) is about 1.333, so fitHeight
			// becomes 1280 and the 640 width fits exactly.
			gcUiRoot.scalingStyle = UIRoot.Scaling.FixedSize;
		}
		// 高さを取得した数値に変える。
		if ( gcUiRoot.manualHeight != fitHeight )
		{
			gcUiRoot.manualHeight = fitHeight;
		}
		// 高さの下限がデバイスの低素に応じて変わってしまうので固定化する。
		if ( gcUiRoot.minimumHeight > 1 )
		{
			gcUiRoot.minimumHeight = 1;
		}
		// 高さの上限がデバイスの低素に応じて変わってしまうので固定化する。
		if ( gcUiRoot.maximumHeight < int.MaxValue )
		{
			gcUiRoot.maximumHeight = int.MaxValue;
		}

		// UIの設定値確認ここまで---------------------------------------

		// 画面上部及び下部の開放部分を確保する。
		// 現在のステージのratio取得
		var activeHeight = gcUiRoot.activeHeight;
		// fUiScaleRatio is the root scale expected for this activeHeight. Example: 2 / 1280 gives
		// 0.0015625. The panel adjustment below only runs when the height is positive.
		if ( activeHeight > 0 )
		{
			// UIのratio計算
			var fUiScaleRatio = 2f / activeHeight;

			// Panelに設定してないのに処理してしまうので、入ってる場合のみの処理にする。
			if ( goArrPanelUpAdjust.Length != 0 || goArrPanelDownAdjust.Length != 0 )
			{
				//現在のrootのスケール値を取得。取得値は上で変更したのを使いたいので、計算値で取得する
				var currentScaleRatio = this.transform.localScale.x;
				// The scales are compared as their first six characters of text. Values that
				// differ only beyond that point count as equal. For example, 0.0015625 and
				// 0.0015630 both read "0.0015", and no shift is made.
				var scaleVal = fUiScaleRatio.ToString();
				var currentscaleVal = currentScaleRatio.ToString();

				var scaleTmp = scaleVal.Substring( 0, Mathf.Min( 6, scaleVal.Length ) );
				var currentscaleTmp = currentscaleVal.Substring( 0, Mathf.Min( 6, currentscaleVal.Length ) );

				// 前論理式が同じだと後論理式の計算は必要なし
				if ( scaleTmp != currentscaleTmp )
				{
					// やりたいこと。
					// 現在のPanelのスケール値を縮小・拡大した場合の変動数値を出す。
					// 出した変動数値を戦闘に記述した配列管理ゲームオブジェクトの座標を変更してパネルが開放箇所にのならない様に調整する。
					// 縮小のケースだと最下部の空白が広すぎてしまうので、座標計算方法を変える。
					// 何時の計算式をよくよく考えると、縮小＝空白、拡張＝広いの差がある。=>調整必要。

					var fScaleDiff = fUiScaleRatio - currentScaleRatio;
					// The upward shift is proportional to the scale difference, and the down value
					// is -2 times it. Example: a difference of 0.0001 gives 27.264 up and -54.528
					// down.
					var fPanelYPos = 272640 * fScaleDiff;
					var fDownPanelYPos = fPanelYPos * -2;

					Debug.Log("Kubi=>" + fDownPanelYPos );

					if ( goArrPanelUpAdjust.Length != 0 )
					{
						for ( var i = 0; i < goArrPanelUpAdjust.Length; i++ )
						{
							if ( goArrPanelUpAdjust[i] != null ) 
							{
								// Resets x and z to 0 and adds the offset to the current y, so the
								// shift is applied again on every frame in which the scales still
								// differ.
								goArrPanelUpAdjust[i].transform.localPosition = new Vector3(0, goArrPanelUpAdjust[i].transform.localPosition.y + fPanelYPos, 0 );
							}
						}
					}

					if ( goArrPanelDownAdjust.Length != 0 )
					{
						for ( var i = 0; i < goArrPanelDownAdjust.Length; i++ )
						{
							if ( goArrPanelDownAdjust[i] != null ) 
							{
								// 拡大している場合は始点座標を0にしているので、それ以下の場合は引数での再計算を行う。
								if ( goArrPanelDownAdjust[i].transform.localPosition.y != 0f ) 
								{
									// A panel already off zero moves by half the down value, which
									// equals minus the upward shift.
									goArrPanelDownAdjust[i].transform.localPosition = new Vector3(0, goArrPanelDownAdjust[i].transform.localPosition.y + fDownPanelYPos / 2, 0 );
								}
								else
								{
									// A panel sitting at exactly y = 0 is placed at the full down
									// value instead of being shifted.
									goArrPanelDownAdjust[i].transform.localPosition = new Vector3(0, fDownPanelYPos, 0 );
								}
							}
						}
					}
				}
			}
		}
	}
}
