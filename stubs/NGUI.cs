// Stand-in for NGUI, not the library: only the members that the scripts call. As NGUI's root does,
// UIRoot sets its own transform.localScale to 2 / activeHeight when it wakes and every frame.
using UnityEngine;

public class UIRoot : MonoBehaviour {
  public enum Scaling { Flexible, FixedSize }

  public Scaling scalingStyle;
  public int manualHeight = 720;
  public int minimumHeight = 320;
  public int maximumHeight = 1536;

  public int activeHeight => scalingStyle == Scaling.FixedSize ? manualHeight : System.Math.Clamp(Screen.height, minimumHeight, maximumHeight);

  void Awake() { Update(); }

  void Update() {
    float f = 2f / activeHeight;
    transform.localScale = new Vector3(f, f, f);
  }
}

public class UISprite : MonoBehaviour {
  public string spriteName;
}

public class UIAtlas : MonoBehaviour { }
public class TweenPosition : MonoBehaviour { }
public class TweenAlpha : MonoBehaviour { }
