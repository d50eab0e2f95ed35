// Stand-in for the Unity 4 engine (the host program): only the members that the game's scripts, the
// example and the tests call. Nothing is drawn or played: GUI text, sounds and RPCs go to the console.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine;

public class Object
{
	static List<Object> all = new List<Object> ();
	float dieAt = float.PositiveInfinity;
	internal bool kept;
	public virtual string name { get; set; }

	public Object () { all.Add (this); }

	internal virtual bool Alive () { return Time.time < dieAt; }

	public static implicit operator bool (Object o) { return o != null && o.Alive (); }

	internal Object Clone (Dictionary<Object, Object> map)
	{
		Object copy = (Object)MemberwiseClone ();
		all.Add (copy);
		return map[this] = copy;
	}

	// Copies the GameObject with its components and children; references inside it point at the copies.
	public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
	{
		var map = new Dictionary<Object, Object> ();
		GameObject copy = ((GameObject)original).Copy (map);
		foreach (Object o in map.Values)
			for (Type t = o.GetType (); t != typeof (Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object v = f.GetValue (o);
					if (v is Object && map.ContainsKey ((Object)v))
						f.SetValue (o, map[(Object)v]);
					if (v is Object[] a) {
						a = (Object[])a.Clone ();
						for (int i = 0; i < a.Length; i++)
							if (a[i] != null && map.ContainsKey (a[i]))
								a[i] = map[a[i]];
						f.SetValue (o, a);
					}
				}
		copy.name = original.name + "(Clone)";
		copy.transform.position = position;
		copy.transform.rotation = rotation;
		return copy;
	}

	/// <summary>
	/// Takes effect at once, unlike Unity, which destroys the object only after the current frame's
	/// update loop.
	/// </summary>
	public static void Destroy (Object obj) { obj.dieAt = float.NegativeInfinity; }

	public static void Destroy (Object obj, float t) { obj.dieAt = Time.time + t; }

	public static void DontDestroyOnLoad (Object target) { target.kept = true; }

	public static Object FindObjectOfType (Type type) { return FindObjectsOfType (type).FirstOrDefault (); }

	public static Object[] FindObjectsOfType (Type type)
	{
		all.RemoveAll (o => !o);
		return all.Where (type.IsInstanceOfType).ToArray ();
	}
}

public sealed class GameObject : Object
{
	List<Component> components = new List<Component> ();
	public Transform transform { get; private set; }
	public bool activeSelf { get; private set; }
	public NetworkView networkView { get { return GetComponent<NetworkView> (); } }

	public GameObject (string name)
	{
		this.name = name;
		activeSelf = true;
		transform = AddComponent<Transform> ();
	}

	internal override bool Alive () { return base.Alive () && (transform.parent == null || transform.parent.gameObject.Alive ()); }

	internal GameObject Copy (Dictionary<Object, Object> map)
	{
		GameObject copy = (GameObject)Clone (map);
		copy.components = components.Select (c => (Component)c.Clone (map)).ToList ();
		copy.transform = (Transform)map[transform];
		copy.transform.children = new List<Transform> ();
		copy.transform.up = null;
		foreach (Transform child in transform.children)
			child.gameObject.Copy (map).transform.parent = copy.transform;
		return copy;
	}

	public T AddComponent<T> () where T : Component { return (T)AddComponent (typeof (T)); }

	Component AddComponent (Type type)
	{
		foreach (RequireComponent r in type.GetCustomAttributes (typeof (RequireComponent), true))
			if (GetComponent (r.type) == null)
				AddComponent (r.type);
		Component c = (Component)Activator.CreateInstance (type);
		c.gameObject = this;
		components.Add (c);
		return c;
	}

	public T GetComponent<T> () { return (T)(object)GetComponent (typeof (T)); }

	Component GetComponent (Type type) { return components.FirstOrDefault (type.IsInstanceOfType); }

	/// <summary>
	/// Only the flag changes and messages still reach the object, unlike Unity, where an inactive
	/// object's scripts stop receiving Update.
	/// </summary>
	public void SetActive (bool value) { activeSelf = value; }

	// Calls the method, whatever its access, on each component.
	public void SendMessage (string methodName) { Call (methodName, null); }

	/// <summary>
	/// A method name with no receiver is silently skipped, unlike Unity's SendMessage, which by
	/// default logs an error when nothing receives it.
	/// </summary>
	internal void Call (string methodName, object[] args)
	{
		foreach (Component c in components.ToArray ())
			foreach (MethodInfo m in c.GetType ().GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				if (m.Name == methodName && (args == null ? m.GetParameters ().Length == 0 : m.IsDefined (typeof (RPC))))
					m.Invoke (c, args);
	}
}

public class Component : Object
{
	public GameObject gameObject { get; internal set; }
	public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
	public Transform transform { get { return gameObject.transform; } }
	public NetworkView networkView { get { return GetComponent<NetworkView> (); } }
	public Renderer renderer { get { return GetComponent<Renderer> (); } }
	public AudioSource audio { get { return GetComponent<AudioSource> (); } }

	internal override bool Alive () { return base.Alive () && gameObject.Alive (); }

	public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
}

public class MonoBehaviour : Component
{
	public static void print (object message) { Debug.Log (message); }

	// Runs the coroutine to its end at once.
	public void StartCoroutine (IEnumerator routine) { while (routine.MoveNext ()) ; }
}

public class Transform : Component
{
	internal Transform up;
	internal List<Transform> children = new List<Transform> ();
	public Vector3 position;
	public Quaternion rotation;
	public Vector3 localScale = Vector3.one;
	public Transform root { get { return up == null ? this : up.root; } }

	public Transform parent {
		get { return up; }
		set {
			if (up != null)
				up.children.Remove (this);
			up = value;
			if (value != null)
				value.children.Add (this);
		}
	}

	public Transform FindChild (string name) { return children.FirstOrDefault (c => c.name == name); }
}

public struct Vector3
{
	public float x, y, z;

	public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

	public static Vector3 zero { get { return new Vector3 (0, 0, 0); } }
	public static Vector3 one { get { return new Vector3 (1, 1, 1); } }
	public static Vector3 up { get { return new Vector3 (0, 1, 0); } }

	public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }

	public static Vector3 operator - (Vector3 a) { return a * -1; }

	public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }

	public override string ToString () { return string.Format ("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
}

public struct Vector2
{
	public float x, y;

	public Vector2 (float x, float y) { this.x = x; this.y = y; }
}

public struct Quaternion
{
	public static Quaternion identity { get { return new Quaternion (); } }
}

// Nothing is drawn: a place on the screen is not kept.
public struct Rect
{
	public Rect (float x, float y, float width, float height) { }
}

public struct Color
{
	public static Color black { get { return new Color (); } }
}

public static class Random
{
	static System.Random random = new System.Random ();

	// The upper bound is excluded.
	public static int Range (int min, int max) { return random.Next (min, max); }
}

public static class Time
{
	/// <summary>
	/// A plain field that only the host moves, unlike Unity's read-only Time.time, which the engine
	/// advances each frame.
	/// </summary>
	public static float time;
}

public class Collider : Component
{
}

public struct RaycastHit
{
	public Vector3 point;
}

public static class Physics
{
	// Each Collider is a flat ground at its transform's height.
	public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
	{
		hitInfo = new RaycastHit ();
		float nearest = float.PositiveInfinity;
		foreach (Collider c in Object.FindObjectsOfType (typeof (Collider))) {
			float t = (c.transform.position.y - origin.y) / direction.y;
			if (t >= 0 && t <= distance && t < nearest) {
				nearest = t;
				hitInfo.point = origin + direction * t;
			}
		}
		return nearest <= distance;
	}
}

public enum KeyCode { Tab = 9 }

public static class Input
{
	// The keys the host says are down this frame.
	public static HashSet<KeyCode> keysDown = new HashSet<KeyCode> ();

	public static bool GetKeyDown (KeyCode key) { return keysDown.Contains (key); }
}

public static class PlayerPrefs
{
	static Dictionary<string, object> prefs = new Dictionary<string, object> ();

	/// <summary>
	/// Prefs live in memory for this process only, unlike Unity, which saves them between runs.
	/// </summary>
	public static int GetInt (string key) { return prefs.GetValueOrDefault (key) is int value ? value : 0; }

	public static void SetInt (string key, int value) { prefs[key] = value; }

	public static string GetString (string key) { return prefs.GetValueOrDefault (key) as string ?? ""; }

	public static void SetString (string key, string value) { prefs[key] = value; }
}

public static class Debug
{
	public static void Log (object message) { Console.WriteLine (message); }
}

public enum TextAnchor { MiddleLeft = 3, MiddleCenter = 4 }

public class GUIStyle
{
	public int fontSize;
	public TextAnchor alignment;
}

public class GUISkin : Object
{
	public GUIStyle button = new GUIStyle (), label = new GUIStyle ();
}

public static class Screen
{
	public static int width = 1280, height = 720;
}

public static class GUI
{
	static GUISkin current, standard = new GUISkin ();
	public static Color color;

	// A null skin is the default skin.
	public static GUISkin skin { get { return current ?? standard; } set { current = value; } }

	public static void Label (Rect position, string text) { Debug.Log ("Label: " + text); }

	/// <summary>
	/// Always false, so no click is ever seen; in Unity the button returns true on the frame it is
	/// clicked.
	/// </summary>
	public static bool Button (Rect position, string text)
	{
		Debug.Log ("Button: " + text);
		return false;
	}

	public static void Box (Rect position, string text) { Debug.Log ("Box: " + text); }

	public static void BeginGroup (Rect position, string text) { }

	public static void EndGroup () { }

	public static Vector2 BeginScrollView (Rect position, Vector2 scrollPosition, Rect viewRect) { return scrollPosition; }

	public static void EndScrollView () { }
}

public class AudioClip : Object
{
}

public class Texture : Object
{
}

public class AudioSource : Component
{
	/// <summary>
	/// The volume scale is ignored and nothing is played; only the clip's name is logged.
	/// </summary>
	public void PlayOneShot (AudioClip clip, float volumeScale = 1) { Debug.Log ("Sound: " + clip.name); }
}

public class Material : Object
{
	Dictionary<string, Texture> textures = new Dictionary<string, Texture> ();

	public void SetTexture (string propertyName, Texture texture) { textures[propertyName] = texture; }

	public Texture GetTexture (string propertyName) { return textures.GetValueOrDefault (propertyName); }
}

public class Renderer : Component
{
	static ConditionalWeakTable<Renderer, Material> materials = new ConditionalWeakTable<Renderer, Material> ();

	// One material per renderer.
	public Material material { get { return materials.GetValue (this, r => new Material ()); } }
}

public enum RPCMode { Server, Others, All }

public struct NetworkPlayer
{
	int index;

	public NetworkPlayer (int index) { this.index = index; }

	public override string ToString () { return index.ToString (); }
}

public static class Network
{
	public static bool isServer, isClient;
	public static NetworkPlayer[] connections = new NetworkPlayer[0];

	/// <summary>
	/// The group is ignored and the copy is made only here; Unity would also create it on the other
	/// connected peers.
	/// </summary>
	public static Object Instantiate (Object prefab, Vector3 position, Quaternion rotation, int group) { return Object.Instantiate (prefab, position, rotation); }

	public static void Destroy (Object obj) { Object.Destroy (obj); }
}

public class NetworkView : Component
{
	public bool isMine = true;

	// Runs the [RPC] method on this object's own components, as the other peers' copy of it would.
	public void RPC (string name, RPCMode mode, params object[] args)
	{
		Debug.Log ("RPC " + name + " (" + string.Join (", ", args) + ") to " + mode);
		gameObject.Call (name, args);
	}
}

public class WWWForm
{
	internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>> ();

	public void AddField (string fieldName, string value) { fields.Add (new KeyValuePair<string, string> (fieldName, value)); }

	public void AddField (string fieldName, int i) { AddField (fieldName, i.ToString ()); }
}

// A real HTTP POST of the form's fields, done at once.
public class WWW
{
	static HttpClient client = new HttpClient ();
	public string text, error;

	public WWW (string url, WWWForm form)
	{
		try {
			HttpResponseMessage response = client.Send (new HttpRequestMessage (HttpMethod.Post, url) { Content = new FormUrlEncodedContent (form.fields) });
			text = response.Content.ReadAsStringAsync ().Result;
			if (!response.IsSuccessStatusCode)
				error = (int)response.StatusCode + " " + response.ReasonPhrase;
		} catch (Exception e) {
			error = e.Message;
		}
	}

	public void Dispose () { }
}

public static class Application
{
	// Destroys every scene object that DontDestroyOnLoad did not keep.
	public static void LoadLevel (int index)
	{
		foreach (GameObject g in Object.FindObjectsOfType (typeof (GameObject)))
			if (!g.kept && g.transform.parent == null)
				Object.Destroy (g);
	}
}

public class RPC : Attribute
{
}

public class HideInInspector : Attribute
{
}

public class RequireComponent : Attribute
{
	public Type type;

	public RequireComponent (Type type) { this.type = type; }
}
