// Stand-in for the Unity engine, which is not rebuilt: only the members that AllGUI and the example
// call. Engine is the host's side: the build list, the scene builder, the frame loop and the preferences file.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

public static class Engine {
	public static string[] scenes;
	public static Action<string> buildScene;
	public static List<GameObject> objects = new List<GameObject>();
	public static Dictionary<string,int> prefs = new Dictionary<string,int>();
	public static KeyCode pressedKey;
	public static bool quit;
	internal static string prefsPath, pendingScene;
	internal static List<Coroutine> coroutines = new List<Coroutine>();

	public static void UsePrefs(string path)
	{
		prefsPath = path;
		prefs.Clear();
		if(File.Exists(path))
			foreach(string line in File.ReadAllLines(path))
				prefs[line.Split('=')[0]] = int.Parse(line.Split('=')[1]);
	}

	public static void LoadScene(string name)
	{
		objects.Clear();
		coroutines.Clear();
		Application.loadedLevelName = name;
		Application.loadedLevel = Array.IndexOf(scenes, name);
		buildScene(name);
	}

	public static bool Frame(float deltaTime)
	{
		List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		foreach(GameObject obj in objects.ToArray())
			foreach(Component c in obj.components)
				if(c is MonoBehaviour b && obj.activeInHierarchy)
					behaviours.Add(b);
		foreach(MonoBehaviour b in behaviours)
			if(b.enabled && !b.started)
			{
				b.started = true;
				Run(b, "Start");
			}
		foreach(MonoBehaviour b in behaviours)
			if(b.enabled)
				Run(b, "Update");
		foreach(Coroutine c in coroutines.ToArray())
		{
			c.wait -= deltaTime * Time.timeScale;
			if(c.wait <= 0.0001f)
				Run(() => c.Step());
		}
		pressedKey = KeyCode.None;
		string name = pendingScene;
		pendingScene = null;
		if(name != null)
			LoadScene(name);
		return name != null;
	}

	static void Run(MonoBehaviour b, string method)
	{
		MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		if(m != null)
			Run(() => m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null));
	}

	static void Run(Action action)
	{
		try { action(); }
		catch(Exception e) { Debug.Log(e.GetType().Name + ": " + e.Message); }
	}
}

public class Object {
	public string name { get; set; }

	/// <summary>
	/// In this stub Destroy removes a component at once and does nothing to a GameObject. Unity
	/// destroys both, at the end of the frame.
	/// </summary>
	public static void Destroy(Object obj)
	{
		if(obj is Component c)
			c.gameObject.components.Remove(c);
	}
}

public class GameObject : Object {
	public string tag;
	public bool activeSelf = true;
	public readonly List<Component> components = new List<Component>();
	public readonly Transform transform;

	public GameObject(string name)
	{
		this.name = name;
		transform = AddComponent<Transform>();
		Engine.objects.Add(this);
	}

	public GameObject gameObject { get { return this; } }
	public AudioSource audio { get { return GetComponent<AudioSource>(); } }
	public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

	public void SetActive(bool value) { activeSelf = value; }

	public T GetComponent<T>() where T : Component
	{
		foreach(Component c in components)
			if(c is T t)
				return t;
		return null;
	}

	public T AddComponent<T>() where T : Component, new()
	{
		T c = new T();
		c.gameObject = this;
		components.Add(c);
		MethodInfo awake = typeof(T).GetMethod("Awake", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		if(awake != null)
			awake.Invoke(c, BindingFlags.DoNotWrapExceptions, null, null, null);
		return c;
	}

	public static GameObject Find(string path)
	{
		string[] names = path.Split('/');
		foreach(GameObject obj in Engine.objects)
		{
			Transform t = obj.transform;
			int i = names.Length - 1;
			while(i >= 0 && t != null && t.gameObject.name == names[i])
			{
				t = t.parent;
				i--;
			}
			if(i < 0 && obj.activeInHierarchy)
				return obj;
		}
		return null;
	}

	public static GameObject FindWithTag(string tag)
	{
		return Engine.objects.Find(obj => obj.tag == tag && obj.activeInHierarchy);
	}
}

public class Component : Object {
	public GameObject gameObject;
	public Transform transform { get { return gameObject.transform; } }
}

public class Transform : Component {
	/// <summary>
	/// Position is stored per object and a parent never moves its children, unlike Unity, where
	/// moving a parent moves its children.
	/// </summary>
	public Vector3 position;
	public Transform parent;
}

public class Behaviour : Component {
	public bool enabled = true;
}

public class MonoBehaviour : Behaviour {
	internal bool started;

	public void StartCoroutine(IEnumerator routine)
	{
		Coroutine c = new Coroutine { routine = routine };
		Engine.coroutines.Add(c);
		c.Step();
	}

	public void StartCoroutine(string methodName)
	{
		StartCoroutine((IEnumerator)GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(this, null));
	}
}

class Coroutine {
	public IEnumerator routine;
	public float wait;

	public void Step()
	{
		wait = 0;
		if(!routine.MoveNext())
			Engine.coroutines.Remove(this);
		else if(routine.Current is WaitForSeconds w)
			wait = w.seconds;
	}
}

public class WaitForSeconds {
	public readonly float seconds;
	public WaitForSeconds(float seconds) { this.seconds = seconds; }
}

public struct Vector3 {
	public float x, y, z;
	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
}

public class AudioSource : Behaviour {
	public bool isPlaying;
	public void Play() { isPlaying = enabled; }
	public void Stop() { isPlaying = false; }
	public void Pause() { isPlaying = false; }
}

public static class AudioListener {
	public static float volume = 1;
}

public static class Application {
	public static int loadedLevel;
	public static string loadedLevelName;

	public static void LoadLevel(string name)
	{
		if(Array.IndexOf(Engine.scenes, name) < 0)
			Debug.Log("Scene '" + name + "' is not in the build list");
		else
			Engine.pendingScene = name;
	}

	public static void LoadLevel(int index) { LoadLevel(Engine.scenes[index]); }
	public static void Quit() { Engine.quit = true; }
	/// <summary>
	/// Only logs the address. Unity opens it.
	/// </summary>
	public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
}

public static class PlayerPrefs {
	public static int GetInt(string key, int defaultValue)
	{
		return Engine.prefs.TryGetValue(key, out int value) ? value : defaultValue;
	}

	public static void SetInt(string key, int value)
	{
		// Every SetInt here rewrites the file at once, whereas Unity writes preferences on Save or
		// when the application quits.
		Engine.prefs[key] = value;
		if(Engine.prefsPath != null)
			File.WriteAllLines(Engine.prefsPath, Engine.prefs.Select(p => p.Key + "=" + p.Value));
	}
}

public enum KeyCode { None, Escape }

public static class Input {
	public static bool GetKeyDown(KeyCode key) { return Engine.pressedKey == key; }
}

public static class Time {
	public static float timeScale = 1;
}

public static class Mathf {
	public static int Min(int a, int b) { return Math.Min(a, b); }
	public static int Max(int a, int b) { return Math.Max(a, b); }
}

public static class Debug {
	public static void Log(object message) { Console.WriteLine(message); }
}

}
