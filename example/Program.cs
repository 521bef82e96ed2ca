/*
 * Drives the game from text commands. Main starts the engine on a preferences file. For each input
 * line, Run performs one action and then steps fixed 0.1-second frames, and Print writes only the
 * entries that differ from the previous snapshot. Step and Print share the loaded flag, so a scene
 * load makes the next Print list every entry afresh. Start must run before Run, because it
 * installs the scene list and the scene builder in Engine.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The engine's part: reads one action a line (a button's AllGUI method with its object, Escape, wait S,
/// load SCENE), runs frames, and prints what changed.
/// </summary>
public static class Program {
	
	/// <summary>
	/// Each Step advances the engine by this many seconds, so "wait 0.5" runs 5 frames.
	/// </summary>
	const float frameTime = 0.1f;
	static Dictionary<string,string> shown = new Dictionary<string,string>();
	static bool loaded;
	
	public static void Main(string[] args)
	{
		Start(args.Length > 0 ? args[0] : "prefs.txt");
		Print();
		string line;
		// Stops when Application.Quit has set Engine.quit, or when input ends.
		while(!Engine.quit && (line = Console.ReadLine()) != null)
		{
			Run(line);
			Print();
		}
	}
	
	public static void Start(string prefsPath)
	{
		Engine.scenes = Scenes.build;
		Engine.buildScene = Scenes.Build;
		Engine.UsePrefs(prefsPath);
		Application.LoadLevel("main menu");
		Step();
	}
	
	public static void Run(string line)
	{
		// Splits at the first space only, so the rest of the line, spaces included, stays one name
		// for load or Find.
		string[] words = line.Trim().Split(' ', 2);
		int frames = 1;
		try
		{
			// Seconds become frames, rounded to the nearest frame: "wait 8.2" gives 82 frames and
			// "wait 0.2" gives 2.
			if(words[0] == "wait")
				frames = (int)Math.Round(float.Parse(words[1]) / frameTime);
			else if(words[0] == "Escape")
			{
				Engine.pressedKey = KeyCode.Escape;
				// The key is seen by the first frame's Updates and cleared at that frame's end.
				// The second frame runs the Updates that react to what the first frame changed,
				// such as a SpringPanel switched on.
				frames = 2;
			}
			else if(words[0] == "load")
				Application.LoadLevel(words[1]);
			else
			{
				MethodInfo button = typeof(AllGUI).GetMethod(words[0]);
				if(button == null)
					throw new ArgumentException("no button calls " + words[0]);
				// A button method with one parameter gets the active object named by the second
				// word, so "SelectLevel 3" passes the object named 3. Methods without parameters
				// get no arguments.
				object[] arguments = button.GetParameters().Length == 1 ? new object[] { GameObject.Find(words[1]) } : null;
				// DoNotWrapExceptions lets the button's own exception reach the catch below
				// instead of a TargetInvocationException, so the log names the real error.
				button.Invoke(GameObject.Find("UI Root").GetComponent<AllGUI>(), BindingFlags.DoNotWrapExceptions, null, arguments, null);
			}
		}
		catch(Exception e)
		{
			// Failures are only logged and the frames still run, so one bad line does not end the
			// session.
			Debug.Log(e.GetType().Name + ": " + e.Message);
		}
		for(; frames > 0; frames--)
			Step();
	}
	
	static void Step()
	{
		// Frame returns true after it has loaded a scene. A second frame then runs at once, so the
		// new scene's Start and Update have run before the next Print.
		if(Engine.Frame(frameTime))
		{
			// Makes Print drop its old snapshot and list the whole new scene rather than a diff
			// against the previous one.
			loaded = true;
			Engine.Frame(frameTime);
		}
	}
	
	static void Print()
	{
		Dictionary<string,string> now = new Dictionary<string,string>();
		now["scene"] = Application.loadedLevelName;
		foreach(GameObject obj in Engine.objects)
		{
			// Builds the path from the root down, e.g. Main Camera/Music Audio.
			string path = obj.name;
			for(Transform t = obj.transform.parent; t != null; t = t.parent)
				path = t.gameObject.name + "/" + path;
			now[path] = obj.transform.position + (obj.activeSelf ? "" : " inactive");
			// Only Behaviour components are listed, so Transform never appears as its own entry.
			foreach(Component c in obj.components.Where(c => c is Behaviour))
				now[path + " " + c.GetType().Name] = Values(c, BindingFlags.Public | BindingFlags.Instance);
		}
		now["GlobalEngine"] = Values(null, BindingFlags.Public | BindingFlags.Static, typeof(GlobalEngine));
		now["AllGUI.IsBack"] = AllGUI.IsBack.ToString();
		now["Time.timeScale"] = Time.timeScale.ToString();
		now["AudioListener.volume"] = AudioListener.volume.ToString();
		foreach(KeyValuePair<string,int> pref in Engine.prefs)
			now["PlayerPrefs " + pref.Key] = pref.Value.ToString();
		
		if(loaded)
			shown.Clear();
		loaded = false;
		// Prints new or changed entries, then entries that have disappeared as gone, so an
		// unchanged frame prints nothing.
		foreach(KeyValuePair<string,string> p in now.Where(p => !shown.ContainsKey(p.Key) || shown[p.Key] != p.Value))
			Console.WriteLine("  " + p.Key + ": " + p.Value);
		foreach(string key in shown.Keys.Where(k => !now.ContainsKey(k)))
			Console.WriteLine("  " + key + ": gone");
		shown = now;
	}
	
	static string Values(object obj, BindingFlags flags, Type type = null)
	{
		// When type is given, obj is null and static fields are read. References such as
		// GameObject fields are skipped by the filter.
		return string.Join(", ", (type ?? obj.GetType()).GetFields(flags)
			.Where(f => f.FieldType.IsPrimitive || f.FieldType.IsEnum || f.FieldType == typeof(string) || f.FieldType == typeof(Vector3))
			.Select(f => f.Name + "=" + f.GetValue(obj)));
	}
}
