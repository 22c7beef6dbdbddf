// The start: plays Unity's part for the project's scripts. It registers the two scenes that Scenes
// builds, loads scene 0 (the menu), runs the frames and takes typed commands:
//   tap Type.Method [number]   press a shown, enabled and interactable button wired to that method
//                              (none such: nothing is called), else call the public method of
//                              the active component; then run a frame (two when it loads a scene)
//   wait S                     run S seconds of frames
//   show                       print what the screen shows, the canvases' open panels and switches,
//                              and the saved coin balance
//   quit
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace Start
{
	public static class Host
	{
		public static void Main(string[] args)
		{
			Boot();
			TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
			string line;
			while (!Engine.quit && (line = input.ReadLine()) != null)
			{
				if (line.Trim() == "quit") break;
				try { Command(line); }
				catch (Exception e) { Console.WriteLine("Error: " + e.Message); }
			}
		}

		static Dictionary<FieldInfo, object> launch;

		/// <summary>A fresh start of the program: statics as at launch, scene 0 loaded.</summary>
		public static void Boot()
		{
			CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
			if (launch == null)
			{
				launch = new Dictionary<FieldInfo, object>();
				foreach (Type t in typeof(Host).Assembly.GetTypes())
					if ((t.Namespace == null || t.Namespace == "UnityEngine.Advertisements") && !t.IsGenericTypeDefinition)
					{
						RuntimeHelpers.RunClassConstructor(t.TypeHandle);
						foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
							if (!f.IsLiteral && !f.IsInitOnly) launch[f] = f.GetValue(null);
					}
			}
			foreach (KeyValuePair<FieldInfo, object> f in launch) f.Key.SetValue(null, f.Value);
			Engine.Reset();
			Engine.RegisterScene(0, "Menu", Scenes.Menu);
			Engine.RegisterScene(1, "GamePlay", Scenes.Game);
			Engine.Load(0);
			Engine.Frame();
		}

		public static void Command(string line)
		{
			string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) return;
			switch (words[0])
			{
				case "tap":
					Tap(words[1], words.Length > 2 ? words[2] : null);
					break;
				case "wait":
					Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
					break;
				case "show":
					Console.Write(Show());
					break;
				default:
					Console.WriteLine("Commands: tap Type.Method [number], wait S, show, quit");
					break;
			}
		}

		public static void Tap(string target, string number = null)
		{
			string[] parts = target.Split('.');
			// A method wired to buttons is called by pressing one that is shown, enabled and
			// interactable; when none is, nothing is called.
			Button press = null, off = null;
			foreach (GameObject go in Engine.Scene())
				foreach (Button b in go.GetComponents<Button>())
					if (b.onClick.calls != null && Array.Exists(b.onClick.calls.GetInvocationList(), d => d.Target.GetType().Name == parts[0] && d.Method.Name == parts[1]))
					{
						if (go.activeInHierarchy && b.enabled && b.interactable) press = b;
						else off = b;
					}
			if (press != null)
			{
				try { press.onClick.Invoke(); }
				catch (Exception e) { Engine.Error(e); }
			}
			else if (off != null) Console.WriteLine(Path(off.gameObject) + ": button off, " + target + " not called");
			else
			{
				Component c = Find(parts[0]);
				if (c == null) throw new ArgumentException("no active " + parts[0]);
				MethodInfo m = c.GetType().GetMethod(parts[1], BindingFlags.Instance | BindingFlags.Public);
				if (m == null) throw new ArgumentException("no method " + target);
				object[] args = Array.ConvertAll(m.GetParameters(), p => p.HasDefaultValue ? p.DefaultValue : Convert.ChangeType(number, p.ParameterType, CultureInfo.InvariantCulture));
				try { m.Invoke(c, args); }
				catch (TargetInvocationException e) { Engine.Error(e.InnerException); }
			}
			// A scene that the tap loads shows after its first frame.
			int level = Application.loadedLevel;
			Engine.Frame();
			if (Application.loadedLevel != level) Engine.Frame();
		}

		/// <summary>The active component whose type has that name.</summary>
		public static Component Find(string type)
		{
			foreach (GameObject go in Engine.Scene())
				if (go.activeInHierarchy)
					foreach (Component c in go.GetComponents<Component>())
						if (c.GetType().Name == type) return c;
			return null;
		}

		public static string Show()
		{
			StringBuilder s = new StringBuilder();
			s.AppendLine("-- scene " + Application.loadedLevel + ", " + Time.time.ToString("0.0") + " s" + (Time.timeScale == 0 ? " (paused)" : ""));
			foreach (GameObject go in Engine.Scene())
			{
				if (!go.activeInHierarchy) continue;
				string path = Path(go);
				bool shown = false;
				foreach (Component c in go.GetComponents<Component>())
				{
					string what = null;
					if (c is Text && ((Text)c).text != "") what = "\"" + ((Text)c).text.Replace("\n", "\\n") + "\"";
					else if (c is Image && ((Image)c).fillAmount < 1) what = "bar " + ((Image)c).fillAmount.ToString("0.00");
					else if (c is Button) what = "button" + (((Button)c).interactable && ((Button)c).enabled ? "" : " (off)");
					else if (c is UnityEngine.Animation && ((UnityEngine.Animation)c).played != null) what = "played " + ((UnityEngine.Animation)c).played;
					else if (c is Animator && ((Animator)c).trigger != null) what = "trigger " + ((Animator)c).trigger;
					if (what != null) s.AppendLine(path + ": " + what);
					shown |= what != null;
				}
				// A panel or switch on a canvas that shows nothing else is named.
				if (!shown && go.transform.childCount == 0 && (path.StartsWith("MainMenu/") || path.StartsWith("UI/"))) s.AppendLine(path);
			}
			s.AppendLine("saved coins: " + Data.GetValue("coin").ToString("N0"));
			return s.ToString();
		}

		public static string Path(GameObject go)
		{
			return go.transform.parent == null ? go.name : Path(go.transform.parent.gameObject) + "/" + go.name;
		}
	}
}
