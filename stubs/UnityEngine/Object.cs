// Stand-in for Unity's Object (Unity null, Destroy, Instantiate with serialized-field copy), serialization attributes, Debug and TextAsset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
namespace UnityEngine
{
	public class Object
	{
		string _name = "";
		internal bool _destroyed;
		/// <summary>
		/// Reading the name of a destroyed object still works here, whereas Unity throws.
		/// </summary>
		public virtual string name { get => _name; set => _name = value; }
		public static implicit operator bool(Object exists) => exists is not null && !exists._destroyed;
		public static bool operator ==(Object a, Object b) => !a ? !b : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => ReferenceEquals(this, o);
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => name + " (" + GetType().FullName + ")";
		public static void Destroy(Object obj) => Engine.Doom(obj);
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject g = target as GameObject ?? (target as Component)?._go;
			// Called on a child object, this keeps the child's whole root tree across loads; Unity
			// honours it only for root objects.
			if (g is not null) g._tr.root._go._ddol = true;
		}
		public static Object Instantiate(Object original) => Clone(original, false, default, default);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Clone(original, true, position, rotation);
		static Object Clone(Object o, bool place, Vector3 pos, Quaternion rot)
		{
			// Only GameObjects and components can be cloned here, and any other Object throws
			// InvalidCastException, while Unity clones those as well.
			GameObject src = o as GameObject ?? ((Component)o)._go;
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject root = CloneGo(src, null, map);
			root.name = src.name + "(Clone)";
			if (place) { root._tr.position = pos; root._tr.rotation = rot; }
			foreach (var kv in map)
				if (kv.Key is Component c && c is not Transform)
				{
					Serial.CopyFields(c, kv.Value, c.GetType(), map, 0);
					if (c is Behaviour b) ((Behaviour)kv.Value)._enabled = b._enabled;
				}
			foreach (var v in map.Values) if (v is ISerializationCallbackReceiver r) Engine.Safe(r.OnAfterDeserialize);
			Engine.Activate(root);
			return map[o];
		}
		static GameObject CloneGo(GameObject s, Transform parent, Dictionary<Object, Object> map)
		{
			var g = new GameObject(s.name) { tag = s.tag, _active = s._active };
			Transform t = g._tr, st = s._tr;
			map[s] = g; map[st] = t;
			if (parent is not null) t.Attach(parent);
			t._lp = st._lp; t._lr = st._lr; t._ls = st._ls;
			foreach (var c in s._comps) if (c is not Transform) map[c] = g.AddRaw(c.GetType());
			foreach (var ch in st._children) CloneGo(ch._go, t, map);
			return g;
		}
	}
	// Which fields Unity would serialize; filling null ones (as a scene would) and copying them (as Instantiate does).
	static class Serial
	{
		internal static readonly Assembly Eng = typeof(Object).Assembly;
		const BindingFlags All = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		static readonly Dictionary<Type, List<FieldInfo>> _fields = new Dictionary<Type, List<FieldInfo>>();
		static readonly Dictionary<string, Type> _types = new Dictionary<string, Type>();
		static bool IsSerializable(Type t) => t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
			|| t.IsArray && t.GetArrayRank() == 1 && IsSerializable(t.GetElementType())
			|| t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && IsSerializable(t.GetGenericArguments()[0])
			|| t.IsClass && !t.IsAbstract && !t.IsGenericType && t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(t);
		// serialized fields: the game's public or [SerializeField] ones; every field of the stand-ins (they stand for native state)
		internal static List<FieldInfo> Fields(Type t)
		{
			if (_fields.TryGetValue(t, out var l)) return l;
			l = new List<FieldInfo>();
			for (Type b = t; b != null && b != typeof(MonoBehaviour) && b != typeof(Behaviour) && b != typeof(Component) && b != typeof(object); b = b.BaseType)
				foreach (var f in b.GetFields(All))
					if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && (b.Assembly == Eng || f.IsPublic || f.IsDefined(typeof(SerializeField))) && IsSerializable(f.FieldType)) l.Add(f);
			return _fields[t] = l;
		}
		internal static FieldInfo Field(Type t, string n)
		{
			for (; t != null; t = t.BaseType) { var f = t.GetField(n, All); if (f != null) return f; }
			return null;
		}
		internal static object New(Type t) => t.IsValueType || t.GetConstructor(All & ~BindingFlags.DeclaredOnly, Type.EmptyTypes) != null ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
		internal static Type FindType(string n)
		{
			if (_types.TryGetValue(n, out var t)) return t;
			var asms = new List<Assembly>();
			try { asms.Add(Assembly.Load("KnightZero")); } catch (Exception) { }
			asms.Add(Eng);
			asms.AddRange(AppDomain.CurrentDomain.GetAssemblies());
			foreach (var a in asms) if ((t = a.GetType(n) ?? a.GetType("UnityEngine." + n)) != null) break;
			return _types[n] = t;
		}
		// null serialized fields of the game's classes get what a scene file would give them
		internal static void Fill(object o, Type t, Func<Transform> parent, int depth)
		{
			foreach (var f in Fields(t))
			{
				if (f.DeclaringType.Assembly == Eng) continue;
				Type ft = f.FieldType;
				object v = f.GetValue(o);
				Transform grp = null;
				Func<Transform> sub = () => grp ??= Child(parent(), f.Name)._tr;
				if (v is not null) { if (depth < 10 && ft.IsClass && !ft.IsArray && !ft.IsGenericType && ft != typeof(string) && !typeof(Object).IsAssignableFrom(ft)) Fill(v, v.GetType(), sub, depth + 1); continue; }
				if (ft == typeof(string)) v = "";
				else if (ft.IsArray) v = Array.CreateInstance(ft.GetElementType(), 0);
				else if (ft.IsGenericType) v = Activator.CreateInstance(ft);
				else if (ft == typeof(GameObject) || typeof(Component).IsAssignableFrom(ft) && ft.Assembly == Eng && !ft.IsAbstract)
				{
					var g = Child(parent(), f.Name);
					v = ft == typeof(GameObject) ? g : ft == typeof(Transform) ? g._tr : g.AddComponent(ft);
				}
				else if (!typeof(Object).IsAssignableFrom(ft) && ft.IsClass && depth < 10)
				{
					v = New(ft);
					Fill(v, ft, sub, depth + 1);
				}
				if (v != null) f.SetValue(o, v);
			}
		}
		static GameObject Child(Transform p, string n) { var g = new GameObject(n); g._tr.Attach(p); return g; }
		internal static void CopyFields(object s, object d, Type t, Dictionary<Object, Object> map, int depth)
		{
			foreach (var f in Fields(t)) f.SetValue(d, Copy(f.GetValue(s), map, depth));
		}
		static object Copy(object v, Dictionary<Object, Object> map, int depth)
		{
			if (v is null) return null;
			if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
			Type t = v.GetType();
			if (t.IsValueType || v is string) return v;
			if (v is Array a)
			{
				var r = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) r.SetValue(Copy(a.GetValue(i), map, depth), i);
				return r;
			}
			if (v is IList l)
			{
				var r = (IList)Activator.CreateInstance(t);
				foreach (var x in l) r.Add(Copy(x, map, depth));
				return r;
			}
			if (depth >= 10) return null;
			var n = New(t);
			CopyFields(v, n, t, map, depth + 1);
			return n;
		}
	}
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	public sealed class ExecuteInEditMode : Attribute { }
	public interface ISerializationCallbackReceiver
	{
		void OnAfterDeserialize();
	}
	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }
		public string text { get; }
	}
	public static class Debug
	{
		public static void Log(object message) => Console.Out.WriteLine(message);
		public static void LogError(object message) => Console.Out.WriteLine("Error: " + message);
	}
}
