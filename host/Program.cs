// The start program: plays Unity's part. It starts the game's server stand-in (unless
// GAME_API_URL names one), points Property.ApiUrl at it, loads NewMain and runs frames, reading
// one typed command a line: wait SECONDS, send OBJECT METHOD [ARG], type OBJECT TEXT, key NAME,
// swipe up|down|left|right, show, quit.
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		string api = Environment.GetEnvironmentVariable("GAME_API_URL");
		GameServer server = api == null ? new GameServer() : null;
		Property.ApiUrl = api ?? server.Url;
		Scenes.Register();
		Engine.LoadScene("NewMain", false);
		Engine.Run(1);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			if (!Run(line.Trim())) break;
		}
		if (server != null) server.Dispose();
	}

	static GameObject Find(string name)
	{
		GameObject go = GameObject.Find(name);
		if (go == null) Console.WriteLine("no active object " + name);
		return go;
	}

	// Names with spaces are quoted: send "Panel Title Portrait" OnPushStart
	static string[] Split(string line)
	{
		System.Collections.Generic.List<string> parts = new System.Collections.Generic.List<string>();
		int i = 0;
		while (i < line.Length)
		{
			if (line[i] == ' ') { i++; continue; }
			if (line[i] == '"')
			{
				int end = line.IndexOf('"', i + 1);
				if (end < 0) end = line.Length;
				parts.Add(line.Substring(i + 1, end - i - 1));
				i = end + 1;
			}
			else
			{
				int end = line.IndexOf(' ', i);
				if (end < 0) end = line.Length;
				parts.Add(line.Substring(i, end - i));
				i = end;
			}
		}
		return parts.ToArray();
	}

	public static bool Run(string line)
	{
		string[] p = Split(line);
		if (p.Length == 0) return true;
		switch (p[0])
		{
		case "quit":
			return false;
		case "wait":
			Engine.Run(p.Length > 1 ? float.Parse(p[1], System.Globalization.CultureInfo.InvariantCulture) : 1);
			break;
		case "send":
			GameObject target = p.Length > 2 ? Find(p[1]) : null;
			if (target != null)
			{
				if (p.Length > 3) target.SendMessage(p[2], string.Join(" ", p.Skip(3)));
				else target.SendMessage(p[2]);
				Engine.Step();
			}
			break;
		case "type":
			GameObject field = p.Length > 1 ? Find(p[1]) : null;
			UIInput input = field != null ? field.GetComponentInChildren<UIInput>() : null;
			if (input != null) input.text = string.Join(" ", p.Skip(2));
			break;
		case "key":
			Input.QueueKey((KeyCode)Enum.Parse(typeof(KeyCode), p[1], true));
			Engine.Step();
			break;
		case "swipe":
			Vector2 to = p.Length < 2 ? Vector2.zero : p[1] == "up" ? Vector2.up : p[1] == "down" ? -Vector2.up : p[1] == "left" ? -Vector2.right : p[1] == "right" ? Vector2.right : Vector2.zero;
			if (to == Vector2.zero) { Console.WriteLine("swipe up|down|left|right"); break; }
			Vector2 from = new Vector2(Screen.width, Screen.height) * 0.5f;
			Input.QueueSwipe(from, from + to * 100, Engine.FrameStep);
			Engine.Run(2 * Engine.FrameStep);
			break;
		case "show":
			Console.Write(Show());
			break;
		default:
			Console.WriteLine("unknown command " + p[0]);
			break;
		}
		return true;
	}

	/// <summary>The screen as text: active panels and views with their active labels, open web views.</summary>
	public static string Show()
	{
		System.Text.StringBuilder s = new System.Text.StringBuilder();
		foreach (MonoBehaviour screen in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
		{
			if (!(screen is UIController) && !(screen is Runner.UI.View)) continue;
			s.AppendLine("[" + screen.name + "] " + screen.GetType().Name);
			foreach (UILabel label in screen.GetComponentsInChildren<UILabel>())
				if (label.enabled && !string.IsNullOrEmpty(label.text)) s.AppendLine("  " + label.name + ": " + label.text);
		}
		foreach (WebViewObject web in UnityEngine.Object.FindObjectsOfType<WebViewObject>())
			s.AppendLine("[web view] " + web.Url + (web.Visible ? "" : " (hidden)"));
		return s.ToString();
	}
}
