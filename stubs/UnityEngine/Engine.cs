// Stand-in for Unity's player loop (the host's Engine: frames, scenes, lifecycle messages, coroutines) and Time, Input, Application, PlayerPrefs, SceneManager.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
namespace UnityEngine
{
	public static class Engine
	{
		const int AWAKE = 0, ENABLE = 1, DISABLE = 2, START = 3, FIXED = 4, UPDATE = 5, LATE = 6, DESTROY = 7;
		static readonly string[] Msgs = { "Awake", "OnEnable", "OnDisable", "Start", "FixedUpdate", "Update", "LateUpdate", "OnDestroy" };
		static readonly Dictionary<Type, MethodInfo[]> _handlers = new Dictionary<Type, MethodInfo[]>();
		static readonly Dictionary<string, Action> _builders = new Dictionary<string, Action>();
		internal static readonly List<GameObject> _roots = new List<GameObject>();
		static List<GameObject> _pending = new List<GameObject>();
		static readonly List<Object> _doomed = new List<Object>();
		static readonly List<Coroutine> _cos = new List<Coroutine>();
		internal static bool _building, _assetMode;
		static bool _inFrame, _loading;
		static string _next;
		static AsyncOperation _nextOp;
		static int _nextFrame;
		// exceptions thrown by game code called from the engine (Unity logs them and goes on)
		public static readonly List<Exception> Exceptions = new List<Exception>();
		public static string SceneName { get; private set; }
		public static void RegisterScene(string name, Action build) => _builders[name] = build;
		public static void Frame()
		{
			_inFrame = true;
			Time.frameCount++;
			Time._time += Time.deltaTime; Time._level += Time.deltaTime;
			Input.Advance();
			var all = Live();
			foreach (var c in all)
				if (!c._started && Runs(c))
				{
					c._started = true;
					if (Call(c, START) is IEnumerator e && c is MonoBehaviour mb) StartCo(mb, e, null);
				}
			// FixedUpdate runs exactly once per frame here, just before Update; Unity runs it on
			// its own fixed timestep, zero or more times per frame.
			Step(all, FIXED);
			Step(all, UPDATE);
			foreach (var co in _cos.ToArray()) if (!co._done && co.Ready) co.MoveNext();
			_cos.RemoveAll(c => c._done);
			Step(all, LATE);
			_inFrame = false;
			for (int i = 0; i < 10 && _doomed.Count > 0; i++)
			{
				var d = _doomed.ToArray();
				_doomed.Clear();
				foreach (var o in d) Kill(o);
			}
			if (_next != null && Time.frameCount > _nextFrame)
			{
				var op = _nextOp; string n = _next;
				_next = null; _nextOp = null;
				Load(n);
				if (op != null) { op.isDone = true; op.progress = 1; }
			}
		}
		public static void Run(float seconds)
		{
			for (double t = 1e-6; t < seconds; t += 1.0 / 30) Frame();
		}
		public static void Reset()
		{
			for (int i = 0; i < 10 && _roots.Count > 0; i++) foreach (var g in _roots.ToArray()) Kill(g);
			_roots.Clear(); _pending.Clear(); _doomed.Clear(); _cos.Clear(); Exceptions.Clear();
			_next = null; _nextOp = null; _building = _loading = _inFrame = false;
			Input.Clear();
			Time.timeScale = 1; Time._time = Time._level = 0; Time.frameCount = 0;
			SceneName = null;
		}
		public static List<T> FindAll<T>()
		{
			var r = new List<T>();
			foreach (var c in Live()) if (c is T t && !c._destroyed) r.Add(t);
			return r;
		}
		internal static void LoadScene(string name, AsyncOperation op)
		{
			// A plain load outside a frame happens at once, and one made inside a frame waits for
			// that frame's end; an async load always finishes at the end of the next frame, unlike
			// Unity's, which takes as long as loading needs.
			if (op == null && !_inFrame && !_loading) { Load(name); return; }
			_next = name; _nextOp = op;
			_nextFrame = Time.frameCount - (op == null && _inFrame ? 1 : 0);
		}
		static void Load(string name)
		{
			if (!_builders.TryGetValue(name, out var build)) { Debug.LogError("Scene '" + name + "' couldn't be loaded: no builder registered"); return; }
			_loading = true;
			try
			{
				foreach (var g in _roots.ToArray()) if (!g._ddol) Kill(g);
				SceneName = name;
				Time._level = 0;
				_building = true;
				try { build(); } finally { _building = false; }
				var p = _pending;
				_pending = new List<GameObject>();
				foreach (var g in p) g._deferred = false;
				foreach (var g in p) foreach (var c in g._comps.ToArray()) Wake(c);
			}
			finally { _loading = false; }
		}
		internal static void Created(GameObject g)
		{
			if (g._asset) return;
			_roots.Add(g);
			if (_building) Defer(g);
		}
		internal static void Defer(GameObject g)
		{
			if (g._asset || g._deferred) return;
			g._deferred = true;
			_pending.Add(g);
		}
		// components of active scene objects, in hierarchy order
		static List<Component> Live()
		{
			var r = new List<Component>();
			foreach (var g in _roots.ToArray()) if (g._active) AddLive(g, r);
			return r;
		}
		static void AddLive(GameObject g, List<Component> r)
		{
			r.AddRange(g._comps);
			foreach (var t in g._tr._children) if (t._go._active) AddLive(t._go, r);
		}
		internal static List<GameObject> Objects()
		{
			var r = new List<GameObject>();
			foreach (var c in Live()) if (c is Transform t) r.Add(t._go);
			return r;
		}
		internal static GameObject Find(string n)
		{
			if (n.Contains('/'))
			{
				var p = n.TrimStart('/').Split('/', 2);
				foreach (var g in _roots)
				{
					if (!g._active || g.name != p[0]) continue;
					var t = p.Length == 1 ? g._tr : g._tr.Find(p[1]);
					if (t is not null && t._go.activeInHierarchy) return t._go;
				}
				return null;
			}
			return Objects().Find(g => g.name == n);
		}
		static bool Runs(Component c) => !c._destroyed && c._awoken && c.isOn && c._go.activeInHierarchy;
		static void Step(List<Component> all, int m)
		{
			foreach (var c in all) if (c._started && Runs(c)) Call(c, m);
		}
		internal static void Wake(Component c)
		{
			GameObject g = c._go;
			if (c._destroyed || g._asset || g._deferred || !g.activeInHierarchy) return;
			if (!c._awoken) { c._awoken = true; Call(c, AWAKE); }
			if (!c._onEnabled && c.isOn && !c._destroyed && g.activeInHierarchy) { c._onEnabled = true; Call(c, ENABLE); }
		}
		internal static void Sleep(Component c)
		{
			if (!c._onEnabled) return;
			c._onEnabled = false;
			Call(c, DISABLE);
		}
		internal static void Activate(GameObject g)
		{
			if (g._asset || g._deferred || !g.activeInHierarchy) return;
			foreach (var c in g._comps.ToArray()) Wake(c);
			foreach (var t in g._tr._children.ToArray()) Activate(t._go);
		}
		static void Deactivate(GameObject g)
		{
			foreach (var c in g._comps.ToArray()) { Sleep(c); if (c is MonoBehaviour m) StopCo(m, null); }
			foreach (var t in g._tr._children.ToArray()) if (t._go._active) Deactivate(t._go);
		}
		internal static void Changed(GameObject g, bool was)
		{
			if (g._asset || g.activeInHierarchy == was) return;
			if (was) Deactivate(g); else Activate(g);
		}
		internal static void Doom(Object o)
		{
			if (!o || _doomed.Contains(o)) return;
			if ((o as GameObject ?? (o as Component)?._go)?._asset == true) { Debug.LogError("Destroying assets is not permitted to avoid data loss."); return; }
			_doomed.Add(o);
		}
		static void Kill(Object o)
		{
			if (o._destroyed || o is Transform) return;
			if (o is GameObject g)
			{
				KillTree(g);
				var t = g._tr;
				if (t._parent is null) _roots.Remove(g); else t._parent._children.Remove(t);
			}
			else if (o is Component c) { KillComp(c); c._go._comps.Remove(c); }
			else o._destroyed = true;
		}
		static void KillTree(GameObject g)
		{
			foreach (var c in g._comps.ToArray()) KillComp(c);
			foreach (var t in g._tr._children.ToArray()) KillTree(t._go);
			g._destroyed = true;
		}
		static void KillComp(Component c)
		{
			if (c._destroyed) return;
			Sleep(c);
			if (c._awoken) Call(c, DESTROY);
			if (c is MonoBehaviour m) StopCo(m, null);
			c._destroyed = true;
		}
		internal static Coroutine StartCo(MonoBehaviour m, IEnumerator e, string name)
		{
			if (e == null) return null;
			if (!m._go.activeInHierarchy || m._go._asset) { Debug.LogError("Coroutine couldn't be started because the the game object '" + m.name + "' is inactive!"); return null; }
			var co = new Coroutine { _owner = m, _e = e, _name = name };
			_cos.Add(co);
			co.MoveNext();
			return co;
		}
		internal static void StopCo(MonoBehaviour m, string name)
		{
			foreach (var c in _cos) if (ReferenceEquals(c._owner, m) && (name == null || c._name == name)) c._done = true;
		}
		// a parameterless method, private ones and the base classes' too
		internal static MethodInfo FindMethod(Type t, string name)
		{
			for (; t != null; t = t.BaseType)
				foreach (var mi in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (mi.Name == name && mi.GetParameters().Length == 0) return mi;
			return null;
		}
		static object Call(Component c, int m)
		{
			Type t = c.GetType();
			if (!_handlers.TryGetValue(t, out var a)) _handlers[t] = a = Array.ConvertAll(Msgs, n => FindMethod(t, n));
			return a[m] == null ? null : Call(c, a[m], null);
		}
		internal static object Call(object o, MethodInfo mi, object[] args)
		{
			try { return mi.Invoke(o, args); }
			catch (TargetInvocationException x) { Report(x.InnerException); return null; }
		}
		internal static void Safe(Action a)
		{
			try { a(); } catch (Exception x) { Report(x); }
		}
		internal static void Report(Exception x)
		{
			Exceptions.Add(x);
			Debug.LogError(x);
		}
	}
	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float _s;
		public WaitForSeconds(float seconds) { _s = seconds; }
	}
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public float progress { get; internal set; } = .9f;
	}
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour _owner;
		internal IEnumerator _e;
		internal string _name;
		internal bool _done;
		object _wait;
		Coroutine _waiter;
		int _frame;
		double _until;
		internal bool Ready => _wait switch
		{
			WaitForSeconds _ => Time._time >= _until - 1e-6,
			Coroutine c => c._done,
			AsyncOperation a => a.isDone,
			_ => Time.frameCount > _frame
		};
		internal void MoveNext()
		{
			bool more;
			try { more = _e.MoveNext(); } catch (Exception x) { Engine.Report(x); more = false; }
			if (!more) { _done = true; if (_waiter is { _done: false }) _waiter.MoveNext(); return; }
			_wait = _e.Current;
			if (_wait is Coroutine c) c._waiter = this;
			_frame = Time.frameCount;
			if (_wait is WaitForSeconds w) _until = Time._time + w._s;
		}
	}
	public static class Time
	{
		internal static double _time, _level;
		public static float timeScale { get; set; } = 1;
		/// <summary>
		/// Every frame lasts a fixed 1/30 second scaled by timeScale, while Unity's deltaTime
		/// follows real frame time.
		/// </summary>
		public static float deltaTime => timeScale / 30f;
		public static float unscaledDeltaTime => 1 / 30f;
		public static float timeSinceLevelLoad => (float)_level;
		/// <summary>
		/// This is internal here, so game code cannot read it the way it can read Unity's
		/// Time.frameCount.
		/// </summary>
		internal static int frameCount;
	}
	public enum KeyCode { Escape = 27, Space = 32 }
	public static class Input
	{
		static HashSet<KeyCode> _now = new HashSet<KeyCode>(), _next = new HashSet<KeyCode>();
		public static void PressKey(KeyCode k) => _next.Add(k);
		public static bool GetKeyDown(KeyCode key) => _now.Contains(key);
		// The host's taps go to buttons (a message to the button's object), never to the bare screen.
		public static bool GetMouseButtonDown(int button) => false;
		public static int touchCount => 0;
		internal static void Advance()
		{
			(_now, _next) = (_next, _now);
			_next.Clear();
		}
		internal static void Clear() { _now.Clear(); _next.Clear(); }
	}
	public static class Application
	{
		static string _path;
		public static string persistentDataPath
		{
			get
			{
				if (_path == null)
				{
					string b = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
					persistentDataPath = Path.Combine(string.IsNullOrEmpty(b) ? Path.GetTempPath() : b, "KnightZeroData");
				}
				return _path;
			}
			// Unity's persistentDataPath is read-only; this stub lets it be set and creates the
			// folder.
			set { Directory.CreateDirectory(value); _path = value; }
		}
		public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
	}
	// one "key<TAB>value" line per key, escaped, in persistentDataPath/PlayerPrefs.txt; written on every change
	public static class PlayerPrefs
	{
		static Dictionary<string, string> _d;
		static string _dir;
		static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
		static Dictionary<string, string> D
		{
			get
			{
				if (_dir == Application.persistentDataPath) return _d;
				_dir = Application.persistentDataPath;
				_d = new Dictionary<string, string>();
				if (File.Exists(FilePath))
					foreach (var l in File.ReadAllLines(FilePath)) { var p = l.Split('\t'); if (p.Length == 2) _d[Unesc(p[0])] = Unesc(p[1]); }
				return _d;
			}
		}
		static string Esc(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		static string Unesc(string s) => Regex.Replace(s, @"\\(.)", m => m.Groups[1].Value switch { "t" => "\t", "n" => "\n", "r" => "\r", var x => x });
		public static string GetString(string key, string defaultValue = "") => D.TryGetValue(key, out var v) ? v : defaultValue;
		/// <summary>
		/// Ints are stored as text, so GetInt also reads a key saved with SetString if its text
		/// parses; Unity keeps the two types apart and returns the default.
		/// </summary>
		public static int GetInt(string key, int defaultValue = 0) => D.TryGetValue(key, out var v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i : defaultValue;
		public static void SetString(string key, string value) { D[key] = value ?? ""; Save(); }
		public static void SetInt(string key, int value) => SetString(key, value.ToString(CultureInfo.InvariantCulture));
		public static void DeleteAll() { D.Clear(); Save(); }
		static void Save()
		{
			var sb = new StringBuilder();
			foreach (var kv in D) sb.Append(Esc(kv.Key)).Append('\t').Append(Esc(kv.Value)).Append('\n');
			File.WriteAllText(FilePath, sb.ToString());
		}
	}
}
namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) => Engine.LoadScene(sceneName, null);
		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			var op = new AsyncOperation();
			Engine.LoadScene(sceneName, op);
			return op;
		}
	}
}
