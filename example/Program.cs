using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays Unity's part for the game scene (level 1): builds the scene around GameManager, calls its
/// Awake, Start and Update, and calls its public methods as the scene's buttons and triggers would.
/// </summary>
public static class Program
{
	static readonly Dictionary<string, Vector3> positions = new Dictionary<string, Vector3>
	{
		["scladPoint"] = new Vector3(40, 0, 0),
		["buildPosition"] = new Vector3(0, 0, 60),
		["cube"] = new Vector3(10, 0, 10),
		["truckStartPosition"] = new Vector3(-20, 0, 0),
		["endPositionCamera"] = new Vector3(0, 50, 100),
	};

	/// <summary>
	/// Arguments KEY=VALUE are saved as PlayerPrefs ints before the scene loads, as the menu scene
	/// does; then each input line is `wait S`, `FIELD=VALUE` or a public method with an optional
	/// argument.
	/// </summary>
	public static void Main(string[] args)
	{
		foreach (var arg in args)
		{
			var pair = arg.Split('=');
			PlayerPrefs.SetInt(pair[0], int.Parse(pair[1]));
		}
		var manager = LoadScene();
		Print(manager);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			if (line == "")
				continue;
			Run(manager, line);
			if (manager == null)
			{
				if (Application.loadedLevel == 0)
				{
					Console.WriteLine("The game loaded level 0, the menu, which this project does not hold.");
					break;
				}
				manager = LoadScene();
			}
			Print(manager);
		}
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Unloads the old scene and builds the game scene, with every object the GameManager refers to
	/// hidden; then calls Awake and Start.
	/// </summary>
	public static GameManager LoadScene()
	{
		Application.LoadLevel(1);
		var managerObject = new GameObject("GameManager");
		var manager = managerObject.AddComponent<GameManager>();
		managerObject.AddComponent<LevelGenerator>();
		foreach (var field in typeof(GameManager).GetFields())
		{
			if (field.FieldType == typeof(GameObject))
				field.SetValue(manager, Make(field.Name));
			else if (field.FieldType == typeof(GameObject[]))
				field.SetValue(manager, Enumerable.Range(0, 3).Select(i => Make(field.Name + "[" + i + "]")).ToArray());
			else if (field.FieldType == typeof(Material[]))
				field.SetValue(manager, Enumerable.Range(0, 3).Select(i => new Material { name = field.Name + "[" + i + "]" }).ToArray());
			else if (field.FieldType == typeof(Text))
				field.SetValue(manager, Make(field.Name).AddComponent<Text>());
		}
		manager.Trucks.AddComponent<MeshRenderer>();
		Send(manager, "Awake");
		Send(manager, "Start");
		return manager;
	}

	/// <summary>
	/// Runs seconds of frames of 0.1 s, calling Update each frame, also while timeScale is 0, until
	/// the time is up or the game has loaded another level.
	/// </summary>
	public static void Wait(GameManager manager, float seconds)
	{
		Time.unscaledDeltaTime = 0.1f;
		for (int frame = 0; frame < Math.Round(seconds * 10) && manager != null; frame++)
			Send(manager, "Update");
	}

	static GameObject Make(string name)
	{
		var made = new GameObject(name);
		made.SetActive(false);
		if (positions.TryGetValue(name, out var position))
			made.transform.position = position;
		return made;
	}

	static void Send(GameManager manager, string message)
	{
		typeof(GameManager).GetMethod(message, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(manager, null);
	}

	static void Run(GameManager manager, string line)
	{
		var words = line.Split(new[] { ' ', '=' }, 2);
		var field = typeof(GameManager).GetField(words[0]);
		var method = typeof(GameManager).GetMethod(words[0]);
		if (words[0] == "wait")
			Wait(manager, float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture));
		else if (field != null)
			field.SetValue(manager, Convert.ChangeType(words[1], field.FieldType));
		else if (method != null)
			method.Invoke(manager, method.GetParameters().Select(p => Convert.ChangeType(words[1], p.ParameterType)).ToArray());
		else
			Console.WriteLine("Unknown line: " + line);
	}

	static void Print(GameManager manager)
	{
		Console.WriteLine("CurrentBridge " + manager.CurrentBridge + " | " + manager.gameState + " | timeScale " + Time.timeScale
			+ " | Score " + manager.playerInfo.Score + " | \"" + manager.missText.text + "\" | clock \"" + manager.missionTimerText.text
			+ "\" | \"" + manager.RewardText.text + "\" | camera " + manager.mainCamera.transform.position);
		Console.WriteLine("Shown: " + string.Join(", ", GameObject.scene.Where(o => o.activeSelf).Select(o => o.name)));
	}
}
