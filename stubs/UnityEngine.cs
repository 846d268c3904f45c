// Stand-in for the Unity engine, not the engine: only the members that the game's scripts call,
// with a frame loop (Host.Run), coroutines, scene loading and PlayerPrefs kept in memory.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Tests"), InternalsVisibleTo("Example")]

namespace UnityEngine {

  public class Object {
    internal const BindingFlags BF = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
    public string name;
    internal bool bDestroyed;

    public static implicit operator bool(Object o) { return o != null && !o.bDestroyed; }
    /// <summary>
    /// Destroy marks and unlinks the object at once in this stub, whereas Unity delays destruction
    /// until the end of the current frame.
    /// </summary>
    public static void Destroy(Object o) { if (o != null) o.destroy(); }
    internal virtual void destroy() { bDestroyed = true; }
    public static void DontDestroyOnLoad(Object o) { ((GameObject)o).bKeep = true; }

    // 子とコンポーネント (フィールド値ごと) を複製し、複製の Awake を呼ぶ
    public static Object Instantiate(Object o) {
      // A copy keeps the source's name, with no "(Clone)" suffix. Copied reference fields still
      // point at the source's objects, where Unity remaps references inside the cloned hierarchy.
      GameObject go = ((GameObject)o).copy(null);
      foreach (MonoBehaviour mb in go.tree().SelectMany(g => g.lstComp).OfType<MonoBehaviour>().ToList()) mb.call("Awake");
      return go;
    }
  }

  public class GameObject : Object {
    internal static List<GameObject> lstAll = new List<GameObject>();
    internal List<Component> lstComp = new List<Component>();
    internal bool bAsset, bKeep;   // bAsset: シーンに入らないプレハブ
    public string tag = "Untagged";
    public Transform transform { get; }
    public bool activeSelf { get; private set; } = true;

    public GameObject(string strName) {
      name = strName;
      transform = (Transform)attach(new Transform());
      lstAll.Add(this);
    }

    internal GameObject root => transform.parent ? transform.parent.gameObject.root : this;
    internal bool inScene => !bDestroyed && !root.bAsset;
    internal bool activeInHierarchy => activeSelf && (!transform.parent || transform.parent.gameObject.activeInHierarchy);
    internal IEnumerable<GameObject> tree() => new[] { this }.Concat(transform.lstChild.SelectMany(t => t.gameObject.tree()));

    /// <summary>
    /// This only sets the flag: no OnEnable or OnDisable is called, unlike Unity.
    /// </summary>
    public void SetActive(bool b) { activeSelf = b; }
    public T GetComponent<T>() where T : Component => lstComp.OfType<T>().FirstOrDefault();
    public Component GetComponent(string strType) => lstComp.Find(c => c.GetType().Name == strType);
    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

    public Component AddComponent(Type t) {
      Component c = attach((Component)Activator.CreateInstance(t));
      (c as MonoBehaviour)?.call("Awake");
      return c;
    }

    Component attach(Component c) {
      c.gameObject = this;
      lstComp.Add(c);
      return c;
    }

    // 引数の型が合うメソッドを全コンポーネントで呼ぶ。受け手がなくてもエラーにしない
    public void SendMessage(string strMethod, object oValue = null) {
      Type[] tArr = oValue == null ? Type.EmptyTypes : new[] { oValue.GetType() };
      foreach (Component c in lstComp.ToList()) {
        c.GetType().GetMethod(strMethod, BF, tArr)?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, oValue == null ? null : new[] { oValue }, null);
      }
    }

    internal GameObject copy(Transform tParent) {
      GameObject go = new GameObject(name) { tag = tag, activeSelf = activeSelf };
      go.transform.parent = tParent;
      go.transform.localPosition = transform.localPosition;
      go.transform.localScale = transform.localScale;
      foreach (Component c in lstComp.Where(c => !(c is Transform))) {
        Component cCopy = go.attach((Component)Activator.CreateInstance(c.GetType()));
        for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType) {
          if (t == typeof(MonoBehaviour)) continue;
          foreach (FieldInfo f in t.GetFields(BF | BindingFlags.DeclaredOnly)) f.SetValue(cCopy, f.GetValue(c));
        }
      }
      foreach (Transform t in transform.lstChild) t.gameObject.copy(go.transform);
      return go;
    }

    internal override void destroy() {
      if (bDestroyed) return;
      base.destroy();
      lstAll.Remove(this);
      lstComp.ForEach(c => c.bDestroyed = true);
      foreach (Transform t in transform.lstChild.ToList()) t.gameObject.destroy();
      transform.parent = null;
    }

    // シーン内のアクティブなオブジェクトだけを探す
    internal static List<GameObject> live() => lstAll.Where(g => g.inScene && g.activeInHierarchy).ToList();
    public static GameObject Find(string strName) => live().Find(g => g.name == strName);
    /// <summary>
    /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
    /// </summary>
    public static GameObject FindGameObjectWithTag(string strTag) => live().Find(g => g.tag == strTag);
    public static GameObject[] FindGameObjectsWithTag(string strTag) => live().FindAll(g => g.tag == strTag).ToArray();
  }

  public class Component : Object {
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    public void SendMessage(string strMethod, object oValue = null) { gameObject.SendMessage(strMethod, oValue); }
  }

  public class Transform : Component {
    internal List<Transform> lstChild = new List<Transform>();
    Transform tParent;
    public Vector3 localPosition;
    public Vector3 localScale = new Vector3(1f, 1f, 1f);

    public Transform parent {
      get { return tParent; }
      set {
        tParent?.lstChild.Remove(this);
        tParent = value;
        value?.lstChild.Add(this);
      }
    }

    public Transform FindChild(string strName) => lstChild.Find(t => t.gameObject.name == strName);
  }

  public class Behaviour : Component {
    public bool enabled = true;
  }

  public class MonoBehaviour : Behaviour {
    internal bool bStarted;

    internal object call(string strMethod) => GetType().GetMethod(strMethod, BF, Type.EmptyTypes)?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);

    public void StartCoroutine(string strMethod) { StartCoroutine((IEnumerator)call(strMethod)); }

    // 最初の yield までは即実行する
    public void StartCoroutine(IEnumerator e) {
      Coroutine co = new Coroutine { mb = this, e = e };
      Host.lstCo.Add(co);
      co.step();
    }
  }

  class Coroutine {
    internal MonoBehaviour mb;
    internal IEnumerator e;
    double dWake;
    int iFrame = -1;

    // 持ち主が破棄されたら止まる。null は次のフレーム、WaitForSeconds はその秒数後に再開
    internal void step() {
      // Deactivating the owner does not stop the coroutine in this stub; Unity stops coroutines
      // when their GameObject is deactivated.
      if (!mb) {
        Host.lstCo.Remove(this);
      } else if (iFrame != Host.iFrame && Host.dTime >= dWake) {
        iFrame = Host.iFrame;
        if (!e.MoveNext()) Host.lstCo.Remove(this);
        else dWake = e.Current is WaitForSeconds w ? Host.dTime + w.fSeconds : 0;
      }
    }
  }

  /// <summary>
  /// Unity の代わりにフレームを回す (例とテストが使う)
  /// </summary>
  public static class Host {
    internal static List<Coroutine> lstCo = new List<Coroutine>();
    internal static int iFrame;
    internal static double dTime;
    const float fStep = 1f / 32;   // 2 進で割り切れるフレーム時間

    // fSeconds 秒分のフレームを回す。保留中のシーン読み込みは次のフレームより先に行う
    public static void Run(float fSeconds) {
      for (int i = (int)(fSeconds / fStep); ; i--) {
        if (Application.strLoad != null) load();
        if (i <= 0) return;
        frame();
      }
    }

    // テスト用: シーン、コルーチン、PlayerPrefs、画面サイズを初期状態に戻す
    public static void Reset() {
      GameObject.lstAll.ToList().ForEach(Object.Destroy);
      lstCo.Clear();
      PlayerPrefs.dic.Clear();
      Application.strLoad = null;
      Screen.width = 640;
      Screen.height = 960;
    }

    static void load() {
      foreach (GameObject go in GameObject.lstAll.ToList()) {
        if (!go.root.bKeep) Object.Destroy(go);
      }
      Application.loadedLevelName = Application.strLoad;
      Application.strLoad = null;
      Placeholders.buildScene(Application.loadedLevelName);
    }

    static void frame() {
      iFrame++;
      dTime += fStep;
      Time.deltaTime = fStep;
      List<MonoBehaviour> lst = GameObject.live().SelectMany(g => g.lstComp).OfType<MonoBehaviour>().ToList();
      foreach (MonoBehaviour mb in lst.Where(m => m && m.enabled && !m.bStarted)) {
        mb.bStarted = true;
        if (mb.call("Start") is IEnumerator e) mb.StartCoroutine(e);
      }
      foreach (MonoBehaviour mb in lst.Where(m => m && m.enabled)) mb.call("Update");
      foreach (Coroutine co in lstCo.ToList()) co.step();
    }
  }

  public static class Application {
    internal static string strLoad;
    public static string loadedLevelName { get; internal set; }
    public static void LoadLevel(string strName) { strLoad = strName; }
  }

  public static class Resources {
    public static Object Load(string strPath) => Placeholders.load(strPath);
    /// <summary>
    /// The body is empty: nothing is unloaded, and unlike Unity no AsyncOperation is returned.
    /// </summary>
    public static void UnloadUnusedAssets() { }
  }

  public static class PlayerPrefs {
    internal static Dictionary<string, string> dic = new Dictionary<string, string>();
    public static string GetString(string strKey, string strDefault) => dic.TryGetValue(strKey, out string s) ? s : strDefault;
    /// <summary>
    /// Values are stored as strings, so GetInt parses whatever SetString stored and throws on a
    /// non-number; Unity keeps int and string entries apart.
    /// </summary>
    public static int GetInt(string strKey, int iDefault) => dic.TryGetValue(strKey, out string s) ? int.Parse(s) : iDefault;
    public static void SetString(string strKey, string strValue) { dic[strKey] = strValue; }
  }

  public static class Screen {
    public static int width = 640;
    public static int height = 960;
  }

  public static class Time {
    public static float deltaTime { get; internal set; }
  }

  public static class Mathf {
    public static int Min(int a, int b) => Math.Min(a, b);
  }

  public static class Debug {
    public static void Log(object o) { Console.WriteLine(o); }
  }

  public struct Vector3 {
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
  }

  public class WaitForSeconds {
    internal float fSeconds;
    public WaitForSeconds(float f) { fSeconds = f; }
  }

  public class SerializeField : Attribute { }
  public class BoxCollider : Behaviour { }
  public class AudioClip : Object { }

  public class AudioSource : Behaviour {
    public AudioClip clip;
    public bool isPlaying { get; private set; }
    public void Play() { isPlaying = clip; }
  }
}
