// The commands the start reads, one a line; the tests drive the game with the same commands.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Commands
{
	/// <summary>
	/// Handles one command at the start of a frame of 1/30 s, runs that frame (wait: as many as
	/// the time takes) and returns what is to be said.
	/// </summary>
	public static string Run(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return "";
		string said = "";
		int frames = 1;
		try
		{
			switch (words[0])
			{
				case "look": said = Look(); break;
				case "click": said = Click(words); break;
				case "slide": said = Slide(words); break;
				case "wait": frames = Math.Max(1, (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) * 30)); break;
				case "key": said = Enum.TryParse(words[1], out KeyCode key) ? Press(key) : "no key " + words[1]; break;
				case "send": said = Send(words); break;
				default: return "unknown command " + words[0] + "; try look, click, slide, wait, key or send";
			}
			for (int i = 0; i < frames && !EngineHost.QuitRequested; i++) EngineHost.Frame();
		}
		catch (IndexOutOfRangeException) { said = words[0] + " needs more words"; }
		catch (FormatException) { said = "not a number"; }
		catch (Exception e) { said = "error: " + (e.InnerException ?? e).Message; }
		return said;
	}

	static string Press(KeyCode key)
	{
		EngineHost.Press(key);
		return "";
	}

	// The shown component of that kind on an object of that name, or why there is none.
	static T Shown<T>(string name, out string why) where T : Component
	{
		T[] named = EngineHost.Objects.Where(g => g.name == name).Select(g => g.GetComponent<T>()).Where(c => c != null).ToArray();
		T shown = named.FirstOrDefault(c => c.gameObject.activeInHierarchy);
		why = named.Length == 0 ? "no " + typeof(T).Name.ToLower() + " " + name : shown == null ? name + " is not shown" : "";
		return shown;
	}

	static string Click(string[] words)
	{
		Button button = Shown<Button>(words[1], out string why);
		if (button == null) return why;
		if (!button.interactable) return words[1] + " can't be pressed";
		button.onClick.Invoke();
		return "";
	}

	static string Slide(string[] words)
	{
		Slider slider = Shown<Slider>(words[1], out string why);
		if (slider == null) return why;
		slider.value = float.Parse(words[2], CultureInfo.InvariantCulture);
		return "";
	}

	// The object's name may hold spaces: the longest run of words that names a shown object wins.
	static string Send(string[] words)
	{
		for (int k = words.Length - 1; k >= 2; k--)
		{
			GameObject target = GameObject.Find(string.Join(" ", words, 1, k - 1));
			if (target == null) continue;
			target.SendMessage(words[k], k + 1 < words.Length ? string.Join(" ", words, k + 1, words.Length - k - 1) : null);
			return "";
		}
		return "no shown object " + words[1];
	}

	static string Look()
	{
		var s = new StringBuilder();
		foreach (GameObject g in EngineHost.Objects)
			if (g.transform.parent == null && g.activeSelf) Describe(g, 0, s);
		s.Append("sounds:");
		foreach (GameObject g in EngineHost.Objects)
		{
			var source = g.GetComponent<AudioSource>();
			if (source != null && source.isPlaying) s.Append(" " + g.name + " (volume " + source.volume + ")");
		}
		return s.Append("\ntime scale: " + Time.timeScale).ToString();
	}

	static void Describe(GameObject g, int depth, StringBuilder s)
	{
		s.Append(new string(' ', depth * 2)).Append(g.name);
		if (g.GetComponent<Text>() is Text text) s.Append(" \"" + text.text + "\"");
		if (g.GetComponent<Slider>() is Slider slider) s.Append(" slider " + slider.value);
		if (g.GetComponent<Button>() is Button button) s.Append(button.interactable ? " [button]" : " [button, can't be pressed]");
		if (g.GetComponent<Image>() is Image image) s.Append(" alpha " + image.color.a);
		s.AppendLine();
		foreach (Transform child in g.transform)
			if (child.gameObject.activeSelf) Describe(child.gameObject, depth + 1, s);
	}
}
