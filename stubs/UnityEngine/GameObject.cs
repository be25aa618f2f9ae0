// Stand-in for Unity's GameObject, Component, Behaviour, MonoBehaviour and Transform: hierarchy, activation, queries, messages.
using System;
using System.Collections;
using System.Collections.Generic;
namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal static GameObject _making;
		internal readonly List<Component> _comps = new List<Component>();
		internal readonly Transform _tr;
		internal bool _active = true, _asset, _ddol, _deferred;
		/// <summary>
		/// This stub accepts any string as a tag, unlike Unity, which throws when the tag is not
		/// defined in the tag manager.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			_asset = Engine._assetMode;
			_tr = (Transform)AddRaw(typeof(Transform));
			Engine.Created(this);
		}
		public Transform transform => _tr;
		public GameObject gameObject => this;
		public bool activeSelf => _active;
		public bool activeInHierarchy => _active && (_tr._parent is null || _tr._parent._go.activeInHierarchy);
		public void SetActive(bool value)
		{
			if (_active == value) return;
			bool was = activeInHierarchy;
			_active = value;
			Engine.Changed(this, was);
		}
		internal Component AddRaw(Type t)
		{
			var p = _making;
			_making = this;
			try { var c = (Component)Activator.CreateInstance(t, true); _comps.Add(c); return c; }
			finally { _making = p; }
		}
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type componentType)
		{
			var c = AddRaw(componentType);
			Serial.Fill(c, componentType, () => _tr, 0);
			if (Engine._building) Engine.Defer(this);
			Engine.Wake(c);
			return c;
		}
		public T GetComponent<T>()
		{
			foreach (var c in _comps) if (c is T t) return t;
			return default;
		}
		public Component GetComponent(Type type) => _comps.Find(type.IsInstanceOfType);
		public T[] GetComponents<T>()
		{
			var r = new List<T>();
			foreach (var c in _comps) if (c is T t) r.Add(t);
			return r.ToArray();
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var r = new List<T>();
			if (includeInactive || activeInHierarchy) Collect(this, r, includeInactive);
			return r.ToArray();
		}
		static void Collect<T>(GameObject g, List<T> r, bool all)
		{
			foreach (var c in g._comps) if (c is T t) r.Add(t);
			foreach (var ch in g._tr._children) if (all || ch._go._active) Collect(ch._go, r, all);
		}
		public void SendMessage(string methodName)
		{
			bool any = false;
			if (activeInHierarchy)
				foreach (var c in _comps.ToArray())
				{
					var mi = Engine.FindMethod(c.GetType(), methodName);
					if (mi == null) continue;
					any = true;
					Engine.Call(c, mi, null);
				}
			if (!any) Debug.LogError("SendMessage " + methodName + " has no receiver! (" + name + ")");
		}
		public static GameObject Find(string name) => Engine.Find(name);
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Objects().FindAll(g => g.tag == tag).ToArray();
	}
	public class Component : Object
	{
		internal GameObject _go;
		internal bool _awoken, _started, _onEnabled;
		public Component() { _go = GameObject._making; }
		internal bool isOn => this is not Behaviour b || b._enabled;
		public GameObject gameObject => _go;
		public Transform transform => _go._tr;
		public override string name { get => _go.name; set => _go.name = value; }
		public string tag { get => _go.tag; set => _go.tag = value; }
		public T GetComponent<T>() => _go.GetComponent<T>();
		public Component GetComponent(Type type) => _go.GetComponent(type);
		public T[] GetComponents<T>() => _go.GetComponents<T>();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => _go.GetComponentsInChildren<T>(includeInactive);
		public void SendMessage(string methodName) => _go.SendMessage(methodName);
	}
	public class Behaviour : Component
	{
		internal bool _enabled = true;
		public bool enabled
		{
			get => _enabled;
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				if (value) Engine.Wake(this); else Engine.Sleep(this);
			}
		}
	}
	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCo(this, routine, null);
		public Coroutine StartCoroutine(string methodName) => Engine.StartCo(this, Engine.FindMethod(GetType(), methodName)?.Invoke(this, null) as IEnumerator, methodName);
		public void StopCoroutine(string methodName) => Engine.StopCo(this, methodName);
		public void StopAllCoroutines() => Engine.StopCo(this, null);
	}
	// local TRS; world values go through the parent chain (world = parent.TRS * local)
	public class Transform : Component, IEnumerable
	{
		internal Transform _parent;
		internal readonly List<Transform> _children = new List<Transform>();
		internal Vector3 _lp, _ls = Vector3.one;
		internal Quaternion _lr = Quaternion.identity;
		public Vector3 localPosition { get => _lp; set => _lp = value; }
		public Quaternion localRotation { get => _lr; set => _lr = value; }
		public Vector3 localScale { get => _ls; set => _ls = value; }
		public Vector3 position
		{
			get => _parent is null ? _lp : _parent.Point(_lp);
			set => _lp = _parent is null ? value : _parent.InvPoint(value);
		}
		public Quaternion rotation
		{
			get => _parent is null ? _lr : _parent.rotation * _lr;
			set => _lr = _parent is null ? value : Quaternion.Inverse(_parent.rotation) * value;
		}
		public Vector3 lossyScale => _parent is null ? _ls : Vector3.Scale(_parent.lossyScale, _ls);
		Vector3 Point(Vector3 p)
		{
			p = _lp + _lr * Vector3.Scale(_ls, p);
			return _parent is null ? p : _parent.Point(p);
		}
		Vector3 InvPoint(Vector3 w) => Div(Quaternion.Inverse(_lr) * ((_parent is null ? w : _parent.InvPoint(w)) - _lp), _ls);
		static Vector3 Div(Vector3 a, Vector3 b) => new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
		public Transform root => _parent is null ? this : _parent.root;
		public Transform parent
		{
			get => _parent;
			set
			{
				if (ReferenceEquals(value, _parent)) return;
				Vector3 pos = position, s = lossyScale;
				Quaternion r = rotation;
				bool was = _go.activeInHierarchy;
				Attach(value);
				position = pos; rotation = r; _ls = value is null ? s : Div(s, value.lossyScale);
				Engine.Changed(_go, was);
			}
		}
		internal void Attach(Transform p)
		{
			if (_parent is null) Engine._roots.Remove(_go); else _parent._children.Remove(this);
			_parent = p;
			if (p is not null) p._children.Add(this); else if (!_go._asset) Engine._roots.Add(_go);
		}
		public int childCount => _children.Count;
		public Transform GetChild(int index) => _children[index];
		public IEnumerator GetEnumerator() => _children.ToArray().GetEnumerator();
		public void Translate(Vector3 translation) => position += rotation * translation;
		public Transform Find(string n)
		{
			Transform t = this;
			foreach (var part in n.Split('/')) if ((t = t._children.Find(c => c._go.name == part)) is null) return null;
			return t;
		}
	}
}
