/*
 * Turns text lines into calls on Host and on the scene's components. Run splits a line into words
 * and hands them to Execute, which returns null on success or an error line to print. Object names
 * go through Find, and the click command goes through Click and Argument, which use reflection to
 * pick a method and convert its one argument from text.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Reads the player's commands, one a line, and passes them on to the game: button calls and
/// animation events, pointer events, keys, contacts, time, and a print of the screen.
/// </summary>
public static class Commands {

	public const string Help = "commands: click OBJECT METHOD [ARG] | down/up/tap OBJECT | key/release K | hit A B [VX VY] | enter/exit A B | wait SECONDS | show";

	/// <summary>Runs one command; a wrong one prints a line saying so.</summary>
	public static void Run(string line)
	{
		// A null separator splits on any whitespace, and RemoveEmptyEntries drops the gaps, so a
		// run of spaces counts as one.
		string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#")) return;
		string error = Execute(w);
		if (error != null) Console.WriteLine(error);
	}

	static string Execute(string[] w)
	{
		switch (w[0]) {
		case "wait":
			// Parsed with the invariant culture, so "0.5" works whatever the machine's locale.
			if (w.Length < 2 || !float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) return "usage: wait SECONDS";
			Host.Run(seconds);
			return null;
		case "show":
			Show();
			return null;
		case "key":
		case "release":
			// The parse ignores case, so "a" and "A" both give KeyCode.A.
			if (w.Length < 2 || !Enum.TryParse(w[1], true, out KeyCode key)) return "usage: " + w[0] + " K (a letter)";
			if (w[0] == "key") Host.KeyDown(key); else Host.KeyUp(key);
			return null;
		case "down":
		case "up":
		case "tap":
			if (w.Length < 2) return "usage: " + w[0] + " OBJECT";
			GameObject target = Find(w[1]);
			if (target == null) return "no active object " + w[1];
			// The single | evaluates all three calls even after one returns true. So tap always
			// sends down, up and click, and it counts as handled if any of them was.
			bool handled = w[0] == "tap" ? Host.Pointer(target, "down") | Host.Pointer(target, "up") | Host.Pointer(target, "click") : Host.Pointer(target, w[0]);
			return handled ? null : w[1] + " does not handle " + w[0];
		case "hit":
		case "enter":
		case "exit":
			if (w.Length < 3) return "usage: " + w[0] + " A B";
			GameObject a = Find(w[1]), b = Find(w[2]);
			if (a == null || b == null) return "no active object " + (a == null ? w[1] : w[2]);
			// hit passes a velocity only when both VX and VY are given; with just one, the plain
			// Hit is used. A non-numeric value makes Number throw, and Program's loop catches and
			// prints the error.
			if (w[0] != "hit") Host.Trigger(a, b, w[0] == "enter");
			else if (w.Length >= 5) Host.Hit(a, b, new Vector2(Number(w[3]), Number(w[4])));
			else Host.Hit(a, b);
			return null;
		case "click":
			// Every word after METHOD is joined back with single spaces into one argument, so
			// "click Box Say hello  there" passes "hello there".
			return w.Length < 3 ? "usage: click OBJECT METHOD [ARG]" : Click(w[1], w[2], w.Length > 3 ? string.Join(" ", w.Skip(3)) : null);
		default:
			return "unknown command " + w[0] + "; " + Help;
		}
	}

	/// <summary>NAME is an active object's name; NAME#K the K-th of that name.</summary>
	static GameObject Find(string name, bool active = true)
	{
		string[] parts = name.Split('#');
		// "Ball#2" asks Host for the second object named Ball. A missing or non-numeric part after
		// # means the first.
		int k = parts.Length > 1 && int.TryParse(parts[1], out int n) ? n : 1;
		GameObject go = Host.Find(parts[0], k);
		return go != null && (go.activeInHierarchy || !active) ? go : null;
	}

	static string Click(string objectName, string method, string arg)
	{
		// SetActive skips the active check so that an inactive object can be switched on. Any
		// argument other than "true", including none, switches the object off.
		GameObject go = Find(objectName, method != "SetActive");
		if (go == null) return "no active object " + objectName;
		if (method == "SetActive") {
			go.SetActive(arg == "true");
			return null;
		}
		bool found = false;
		foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>()) {
			foreach (MethodInfo m in mb.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
				ParameterInfo p = m.GetParameters().FirstOrDefault();
				// Tries only methods of that name with zero or one parameter, across all of the
				// object's components. found records that the name exists even when no argument
				// fits, and it picks between the two error messages below.
				if (m.Name != method || m.GetParameters().Length > 1) continue;
				found = true;
				if (arg != null && p == null) continue;
				object value = null;
				if (p != null && !Argument(p, arg, out value)) continue;
				object result = Host.Invoke(mb, m, p == null ? null : new[] { value });
				// A method that returns IEnumerator is run as a coroutine on the component that
				// owns it.
				if (result is System.Collections.IEnumerator routine) mb.StartCoroutine(routine);
				return null;
			}
		}
		if (found) return "cannot pass " + (arg ?? "nothing") + " to " + method;
		return objectName + " has no method " + method;
	}

	static bool Argument(ParameterInfo p, string arg, out object value)
	{
		Type t = p.ParameterType;
		value = p.HasDefaultValue ? p.DefaultValue : null;
		// With no argument text, the call succeeds only when the parameter has a default value,
		// and that default is passed.
		if (arg == null) return p.HasDefaultValue;
		if (t == typeof(string)) value = arg;
		else if (t == typeof(int) && int.TryParse(arg, out int i)) value = i;
		else if (t == typeof(float) && float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) value = f;
		else if (t == typeof(bool) && bool.TryParse(arg, out bool b)) value = b;
		else if (t == typeof(GameObject)) value = Find(arg, false);
		else if (typeof(Component).IsAssignableFrom(t) && Find(arg, false) != null) value = Find(arg, false).GetComponent(t);
		return value != null;
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	/// <summary>Prints each active object that shows a text or a picture.</summary>
	static void Show()
	{
		foreach (GameObject go in Host.Objects.Where(g => g.activeInHierarchy)) {
			UnityEngine.UI.Text text = go.GetComponent<UnityEngine.UI.Text>();
			UnityEngine.UI.Image image = go.GetComponent<UnityEngine.UI.Image>();
			if (text != null && text.enabled) Console.WriteLine(go.name + ": \"" + text.text + "\"");
			// The fill part appears only below 1, as in "FuelFill: [fuel] fill 0.25". An image
			// with no sprite prints [none].
			if (image != null && image.enabled)
				Console.WriteLine(go.name + ": [" + (image.sprite ? image.sprite.name : "none") + "]" + (image.fillAmount < 1 ? " fill " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture) : ""));
		}
	}
}
