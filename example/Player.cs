// The start: plays Unity's part. Registers the scenes, loads "TheMenu", then reads commands from
// standard input, one a line, until it ends or the game quits:
//   tap NAME | click LABEL | key Escape | hold SECONDS | wait SECONDS | send NAME METHOD [ARG] | show NAME
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Player
{
	const float Frame = 1f / 60;

	public static void Main()
	{
		Scenes.Register();
		Engine.Load("TheMenu");
		Engine.Step(Frame);
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			if (line.Trim().Length == 0) continue;
			Console.WriteLine("> " + line);
			if (line.StartsWith("#")) continue;
			try { Run(line.Trim()); }
			catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException) { Console.WriteLine("bad command: " + line); }
		}
	}

	// Two frames pass after each command, as between a player's moves: a scene loaded at the end of
	// the first has started by the end of the second.
	public static void Run(string line)
	{
		string[] words = line.Split(' ');
		string rest = line.Substring(words[0].Length).Trim();
		switch (words[0])
		{
			case "tap": Tap(Find(rest)); break;
			case "click": Click(rest); break;
			case "key": Engine.Key((KeyCode)Enum.Parse(typeof(KeyCode), rest)); break;
			case "hold": Engine.Press(new Vector3(0, 0, 0)); Wait(float.Parse(rest)); Engine.Release(); break;
			case "wait": Wait(float.Parse(rest)); break;
			case "send": Send(Find(words[1]), words[2], words.Length > 3 ? Argument(words[3]) : null); break;
			case "show": Show(Find(rest)); break;
			default: Console.WriteLine("unknown command: " + line); break;
		}
		Wait(2 * Frame);
	}

	public static void Wait(float seconds)
	{
		for (int i = 0; i < Math.Round(seconds / Frame); i++) Engine.Step(Frame);
	}

	// Any object of that name, shown or hidden, the oldest first.
	public static GameObject Find(string name)
	{
		GameObject g = Engine.objects.FirstOrDefault(o => o.name == name);
		if (!g) Console.WriteLine("no object " + name);
		return g;
	}

	// Where the object stands on the screen, through the scene's camera.
	public static Vector3 ScreenPoint(GameObject g)
	{
		Camera camera = Engine.objects.Select(o => o.GetComponent<Camera>()).First(c => c);
		Vector3 v = camera.WorldToViewportPoint(g.transform.position);
		return new Vector3(v.x * Screen.width, v.y * Screen.height, 0);
	}

	static void Tap(GameObject g)
	{
		if (!g) return;
		Engine.Press(ScreenPoint(g));
		Engine.Step(Frame);
		Engine.Release();
	}

	static void Click(string label)
	{
		Button button = Engine.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Button>())
			.FirstOrDefault(b => b && b.transform.Cast<Transform>().Any(c => c.GetComponent<Text>() && c.GetComponent<Text>().text == label));
		if (!button) { Console.WriteLine("no button " + label); return; }
		button.Click();
	}

	static void Send(GameObject g, string method, object argument)
	{
		if (!g) return;
		if (argument == null) g.SendMessage(method);
		else g.SendMessage(method, argument);
	}

	static object Argument(string word)
	{
		int number;
		return int.TryParse(word, out number) ? (object)number : word;
	}

	static void Show(GameObject g)
	{
		if (!g) return;
		string s = g.name + ": " + (g.activeInHierarchy ? "shown" : "hidden") + " at " + g.transform.position;
		TextMesh mesh = g.GetComponent<TextMesh>();
		Text text = g.GetComponent<Text>();
		SpriteRenderer sprite = g.GetComponent<SpriteRenderer>();
		Image image = g.GetComponent<Image>();
		if (mesh) s += ", text \"" + mesh.text + "\"";
		if (text) s += ", text \"" + text.text + "\"";
		if (sprite && sprite.sprite) s += ", sprite " + sprite.sprite.name;
		if (image) s += ", alpha " + image.color.a;
		Console.WriteLine(s);
	}
}
