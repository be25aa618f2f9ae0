// Stand-in for Unity's camera, screen, rendering, animation, audio and Android bridge types: they keep their state and draw nothing.
using System;
using System.Globalization;
namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		public float orthographicSize = 5, aspect = 16f / 9;
		public static Camera main => Engine.FindAll<Camera>().Find(c => c.enabled && c.gameObject.tag == "MainCamera");
		/// <summary>
		/// This assumes an unrotated orthographic camera, as does ViewportToWorldPoint; Unity's
		/// versions also apply the camera's rotation and perspective projection.
		/// </summary>
		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) / (2 * orthographicSize * aspect) + .5f, (p.y - c.y) / (2 * orthographicSize) + .5f, p.z - c.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (v.x - .5f) * 2 * orthographicSize * aspect, c.y + (v.y - .5f) * 2 * orthographicSize, c.z + v.z);
		}
	}
	public enum ScreenOrientation { Portrait = 1, LandscapeLeft = 3 }
	public static class Screen
	{
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
	}
	public class Renderer : Component { public Material[] materials = { new Material() }; }
	public sealed class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}
	public class MeshRenderer : Renderer { }
	public class Material : Object { public int renderQueue; }
	public sealed class Sprite : Object { }
	public class Texture : Object { }
	public sealed class AudioClip : Object { }
	public class RuntimeAnimatorController : Object { }
	public sealed class ParticleSystem : Component { public void Play() { } }
	public class Animator : Behaviour { readonly System.Collections.Generic.Dictionary<string, int> _ints = new System.Collections.Generic.Dictionary<string, int>(); public void SetInteger(string name, int value) => _ints[name] = value; }
	public sealed class GUIText : Behaviour
	{
		public string text = "";
		public int fontSize;
		public Color color = Color.white;
	}
	public class Collider : Component { public bool enabled = true; }
	public class AndroidJavaClass : IDisposable
	{
		readonly string _className;
		public AndroidJavaClass(string className) { _className = className; }
		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
		{
			// Unity's version calls into Java; this one answers only this single class and method,
			// from the machine's region, and throws for anything else.
			if (_className != "com.solrinia.JarTest.Main" || methodName != "GetTest") throw new NotSupportedException(_className + "." + methodName);
			string code = RegionInfo.CurrentRegion.TwoLetterISORegionName;
			return (ReturnType)(object)(code == "IV" ? "US" : code);
		}
		public void Dispose() { }	// no Java object stands behind it here
	}
}
namespace UnityEngine.UI { static class Imported { } }
