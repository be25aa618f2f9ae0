// Stand-in for Unity's Resources: files under Resources/ beside the program; X.prefab.json is a prefab asset, text files are TextAssets, other files stand for art.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.Json;
namespace UnityEngine
{
	public static class Resources
	{
		const string Prefab = ".prefab.json";
		static readonly string Root = Path.Combine(AppContext.BaseDirectory, "Resources");
		static readonly Dictionary<string, Object> _cache = new Dictionary<string, Object>();
		public static Object Load(string path) => Load(path, typeof(Object));
		public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
		public static Object Load(string path, Type systemTypeInstance)
		{
			string full = Path.Combine(Root, path), dir = Path.GetDirectoryName(full), n = Path.GetFileName(full);
			if (File.Exists(full + Prefab)) return LoadFile(full + Prefab, systemTypeInstance);
			if (!Directory.Exists(dir)) return null;
			var fs = Directory.GetFiles(dir, n + ".*");
			Array.Sort(fs, StringComparer.Ordinal);
			foreach (var f in fs) if (Path.GetFileNameWithoutExtension(f) == n) return LoadFile(f, systemTypeInstance);
			return null;
		}
		public static Object[] LoadAll(string path, Type systemTypeInstance)
		{
			var r = new List<Object>();
			string dir = Path.Combine(Root, path);
			if (!Directory.Exists(dir)) return r.ToArray();
			var fs = Directory.GetFiles(dir, "*", SearchOption.AllDirectories);
			Array.Sort(fs, StringComparer.Ordinal);
			// Because of the rule in LoadFile, this stub adds an object of the requested type for
			// almost every file, unlike Unity's LoadAll, which returns only assets that are of
			// that type.
			foreach (var f in fs) { var o = LoadFile(f, systemTypeInstance); if (o is not null) r.Add(o); }
			return r.ToArray();
		}
		static Object LoadFile(string f, Type type)
		{
			Object o;
			if (f.EndsWith(Prefab))
			{
				if (!_cache.TryGetValue(f, out o)) _cache[f] = o = LoadPrefab(f);
				var g = (GameObject)o;
				return type.IsAssignableFrom(typeof(GameObject)) ? g : typeof(Component).IsAssignableFrom(type) ? g.GetComponent(type) : null;
			}
			bool text = Path.GetExtension(f).ToLowerInvariant() is ".csv" or ".txt" or ".bytes" or ".json" or ".xml";
			// This stub turns any non-text file into an empty instance of the requested type, or a
			// Texture if none is given. A request for the wrong asset type therefore still returns
			// an object here, unlike Unity, which returns null when the asset is not of that type.
			Type t = text && type.IsAssignableFrom(typeof(TextAsset)) ? typeof(TextAsset) : type == typeof(Object) ? typeof(Texture) : type;
			if (t.IsAbstract || t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t)) return null;
			string key = f + "|" + t.FullName;
			if (!_cache.TryGetValue(key, out o))
			{
				_cache[key] = o = t == typeof(TextAsset) ? new TextAsset(File.ReadAllText(f)) : (Object)Activator.CreateInstance(t, true);
				o.name = Path.GetFileNameWithoutExtension(f);
			}
			return o;
		}
		// { "name", "tag", "active", "components": [ "Type", { "type": "Type", "field": value } ], "children": [ ... ] }
		static GameObject LoadPrefab(string file)
		{
			using var doc = JsonDocument.Parse(File.ReadAllText(file), new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true });
			var made = new List<(Component c, JsonElement e)>();
			bool was = Engine._assetMode;
			Engine._assetMode = true;
			try
			{
				var root = Build(doc.RootElement, null, made);
				root.name = Path.GetFileName(file)[..^Prefab.Length];
				foreach (var (c, e) in made)
					if (e.ValueKind == JsonValueKind.Object)
						foreach (var p in e.EnumerateObject()) if (p.Name != "type") Set(c, p.Name, p.Value, root);
				foreach (var (c, _) in made) Serial.Fill(c, c.GetType(), () => c.transform, 0);
				foreach (var (c, _) in made) if (c is ISerializationCallbackReceiver r) Engine.Safe(r.OnAfterDeserialize);
				return root;
			}
			finally { Engine._assetMode = was; }
		}
		static GameObject Build(JsonElement e, Transform parent, List<(Component, JsonElement)> made)
		{
			var g = new GameObject(e.TryGetProperty("name", out var v) ? v.GetString() : "GameObject");
			if (parent is not null) g._tr.Attach(parent);
			if (e.TryGetProperty("tag", out v)) g.tag = v.GetString();
			if (e.TryGetProperty("active", out v)) g._active = v.GetBoolean();
			if (e.TryGetProperty("components", out v))
				foreach (var c in v.EnumerateArray())
				{
					string tn = c.ValueKind == JsonValueKind.String ? c.GetString() : c.GetProperty("type").GetString();
					Type t = Serial.FindType(tn) ?? throw new InvalidDataException("Prefab component type not found: " + tn);
					made.Add((t == typeof(Transform) ? g._tr : g.AddRaw(t), c));
				}
			if (e.TryGetProperty("children", out v)) foreach (var ch in v.EnumerateArray()) Build(ch, g._tr, made);
			return g;
		}
		static void Set(object o, string n, JsonElement v, GameObject root)
		{
			Type t = o.GetType();
			var f = Serial.Field(t, n);
			if (f != null) { f.SetValue(o, Conv(v, f.FieldType, root)); return; }
			var p = t.GetProperty(n, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) ?? throw new InvalidDataException("No field or property " + t.Name + "." + n);
			p.SetValue(o, Conv(v, p.PropertyType, root));
		}
		static object Conv(JsonElement v, Type t, GameObject root)
		{
			if (v.ValueKind == JsonValueKind.Null) return null;
			bool list = t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
			if ((t.IsArray || list) && v.ValueKind == JsonValueKind.Array)
			{
				Type et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
				IList r = t.IsArray ? Array.CreateInstance(et, v.GetArrayLength()) : (IList)Activator.CreateInstance(t);
				int i = 0;
				foreach (var x in v.EnumerateArray()) if (t.IsArray) r[i++] = Conv(x, et, root); else r.Add(Conv(x, et, root));
				return r;
			}
			if (t.IsEnum) return v.ValueKind == JsonValueKind.String ? Enum.Parse(t, v.GetString()) : Enum.ToObject(t, v.GetInt64());
			if (t == typeof(string)) return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
			if (t == typeof(bool)) return v.GetBoolean();
			if (t.IsPrimitive) return Convert.ChangeType(v.ValueKind == JsonValueKind.String ? double.Parse(v.GetString(), CultureInfo.InvariantCulture) : v.GetDouble(), t, CultureInfo.InvariantCulture);
			if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
			{
				string s = v.GetString();
				Transform tr = s == "" ? root._tr : root._tr.Find(s);
				if (tr is null) return Load(s, t);
				return t == typeof(GameObject) ? tr._go : tr._go.GetComponent(t);
			}
			if (typeof(Object).IsAssignableFrom(t)) return Load(v.GetString(), t);
			object o = Serial.New(t);
			if (v.ValueKind == JsonValueKind.Array)
			{
				var fs = t.GetFields(BindingFlags.Instance | BindingFlags.Public);
				int i = 0;
				foreach (var x in v.EnumerateArray()) { fs[i].SetValue(o, Conv(x, fs[i].FieldType, root)); i++; }
			}
			else foreach (var p in v.EnumerateObject()) Set(o, p.Name, p.Value, root);
			return o;
		}
	}
}
