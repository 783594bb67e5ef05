using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays the engine's part: starts in Home, runs the player's typed commands, each followed by a
/// frame, and prints what the active scene shows.
/// </summary>
public static class Host
{
	static void Main()
	{
		Scenes.Register();
		Engine.Load(GameData.Scenes.Home.ToString());
		Print();
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			Run(line);
		}
	}

	public static void Run(string line)
	{
		string[] words = line.Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
		{
			return;
		}
		try
		{
			switch (words[0])
			{
				case "load":
					SceneManager.LoadScene(words[1]);
					break;
				case "click":
					Find(words[1]).GetComponent<Button>().onClick.Invoke();
					break;
				case "call":
					Call(Find(words[1]), words[2], words.Length > 3 ? words[3] : null);
					break;
				case "key":
					Engine.PressKey(Enum.Parse<KeyCode>(words[1]));
					break;
				case "frames":
					// The last of the n frames is the one that follows every command.
					for (int i = int.Parse(words[1]); i > 1; i--)
					{
						Engine.Frame();
					}
					break;
				default:
					throw new ArgumentException("unknown command " + words[0] + "; use load, click, call, key, frames or quit");
			}
			Engine.Frame();
		}
		catch (Exception e)
		{
			Console.WriteLine("Error: " + (e.InnerException ?? e).Message);
		}
		Print();
	}

	static GameObject Find(string name)
	{
		return Engine.Find(name) ?? throw new ArgumentException("no object " + name + " in this scene");
	}

	/// <summary>
	/// Calls the method, private ones too, on the component of the object that has it.
	/// </summary>
	static void Call(GameObject target, string name, string text)
	{
		foreach (Component component in target.GetComponents<Component>())
		{
			MethodInfo method = component.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null)
			{
				method.Invoke(component, text == null ? null : new object[] { text });
				return;
			}
		}
		throw new ArgumentException("no method " + name + " on " + target.name);
	}

	/// <summary>
	/// The active scene, then each active object's text or fill, a few to a line.
	/// </summary>
	static void Print()
	{
		List<string> lines = new List<string> { "[" + SceneManager.GetActiveScene().name + "]" };
		foreach (GameObject shown in Engine.Objects)
		{
			Text text = shown.GetComponent<Text>();
			Image image = shown.GetComponent<Image>();
			if (!shown.activeInHierarchy || (text == null && image == null))
			{
				continue;
			}
			string item = shown.name + (text != null ? " \"" + text.text + "\"" : " " + image.fillAmount.ToString("0.###"));
			if (lines[lines.Count - 1].Length + item.Length > 100)
			{
				lines.Add("");
			}
			lines[lines.Count - 1] += (lines[lines.Count - 1].Length > 0 ? "  " : "") + item;
		}
		Console.WriteLine(string.Join(Environment.NewLine, lines));
	}
}
