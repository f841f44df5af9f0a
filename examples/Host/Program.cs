// The host: plays Unity's part for the game's scripts. It registers the scenes, starts at Splash,
// then reads one command a line from standard input, runs it and prints what it did.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Host {

	static readonly CultureInfo invariant = CultureInfo.InvariantCulture;

	public static void Main () {
		Scenes.Register();
		Console.WriteLine(Run("load Splash"));
		string line;
		while ((line = Console.ReadLine()) != null)
			Console.WriteLine(Run(line));
	}

	/// <summary>Runs one command line and says what it did, in one line unless it is show.</summary>
	public static string Run (string line) {
		string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return "blank line: commands are load, wait, click, fire, drag, spawn, pref, level, respawn and show";
		string rest = string.Join(" ", words.Skip(1));
		string scene = Engine.sceneName;
		string said;
		try {
			switch (words[0]) {
			case "load":
				said = Engine.Load(rest) ? "loaded " + rest : "no scene " + rest;
				break;
			case "wait":
				said = Wait(Number(words, 1));
				break;
			case "click":
				said = Click(rest);
				break;
			case "fire":
				Input.fireHeld = true;
				said = "fire held: " + Wait(Number(words, 1));
				Input.fireHeld = false;
				break;
			case "drag":
				said = Drag(Number(words, 1), Number(words, 2));
				break;
			case "spawn":
				said = Spawn(words[1], Number(words, 2), Number(words, 3));
				break;
			case "pref":
				PlayerPrefs.SetInt(words[1], int.Parse(words[2], invariant));
				said = words[1] + " = " + PlayerPrefs.GetInt(words[1]);
				break;
			case "level":
				said = Level();
				break;
			case "respawn":
				// As the game-over screen's continue does.
				PlayerController.respawn = true;
				said = "respawn set";
				break;
			case "show":
				said = Show();
				break;
			default:
				said = "unknown command " + words[0];
				break;
			}
		} catch (FormatException) {
			said = "bad number in: " + line;
		} catch (IndexOutOfRangeException) {
			said = "missing value in: " + line;
		}
		if (words[0] != "load" && Engine.sceneName != scene)
			said += "; scene is now " + Engine.sceneName;
		// A new scene is on show, and can be used, after its first frame has started its scripts.
		if (Engine.sceneName != scene || said.StartsWith("loaded"))
			Engine.Step();
		return said;
	}

	static float Number (string[] words, int index) { return float.Parse(words[index], NumberStyles.Float, invariant); }

	static string Wait (float seconds) {
		Engine.Run(seconds);
		return "ran " + Mathf.RoundToInt(seconds / Engine.frameTime) + " frames";
	}

	/// <summary>Puts the mouse over the named object, presses and releases the left button; or presses
	/// the upgrade screen's button for one of UpgradeUI's public methods.</summary>
	static string Click (string name) {
		GameObject target = GameObject.Find(name);
		if (target) {
			Camera camera = Camera.main;
			if (!camera)
				return "no camera to click through";
			Vector3 p = camera.WorldToScreenPoint(target.transform.position);
			if (p.x < 0 || p.y < 0 || p.x > Screen.width || p.y > Screen.height)
				return name + " is off screen";
			Input.mousePosition = p;
			Input.mouseHeld = true;
			Engine.Step();
			Input.mouseHeld = false;
			Engine.Step();
			return "clicked " + name;
		}
		UpgradeUI ui = Script<UpgradeUI>();
		MethodInfo button = typeof(UpgradeUI).GetMethod(name, Type.EmptyTypes);
		if (ui == null || button == null || button.DeclaringType != typeof(UpgradeUI))
			return "no object or button " + name;
		button.Invoke(ui, null);
		Engine.Step();
		return "pressed " + name;
	}

	/// <summary>The first script of that type in the scene, or null.</summary>
	static T Script<T> () where T : Component { return Engine.objects.Select(o => o.GetComponent<T>()).FirstOrDefault(s => s != null); }

	/// <summary>Does what the upgrade screen's level button does: shows the loading screen and starts
	/// loadingWait, which loads a play scene at random after two seconds.</summary>
	static string Level () {
		UpgradeUI ui = Script<UpgradeUI>();
		if (ui == null)
			return "no UpgradeUI here to start a level from";
		ui.loadingScreen.SetActive(true);
		ui.StartCoroutine("loadingWait");
		return "loading a level";
	}

	/// <summary>Presses on the player's ship, drags it toward x, y for a few frames, releases.</summary>
	static string Drag (float x, float y) {
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		Camera camera = Camera.main;
		if (!player || !camera)
			return "no player to drag";
		Input.mousePosition = camera.WorldToScreenPoint(player.transform.position);
		Input.mouseHeld = true;
		Engine.Step();
		Input.mousePosition = camera.WorldToScreenPoint(new Vector3(x, y, 0));
		for (int i = 0; i < 5; i++)
			Engine.Step();
		Input.mouseHeld = false;
		Engine.Step();
		return "dragged; the player is at " + player.transform.position;
	}

	static string Spawn (string name, float x, float y) {
		GameObject prefab;
		if (!Scenes.prefabs.TryGetValue(name, out prefab))
			return "no prefab " + name + " here; there are: " + string.Join(", ", Scenes.prefabs.Keys);
		UnityEngine.Object.Instantiate(prefab, new Vector3(x, y, 0), Quaternion.identity);
		return "spawned " + name + " at " + new Vector2(x, y);
	}

	static string Show () {
		var s = new StringBuilder();
		s.AppendFormat("scene {0} (build index {1}), time {2:0.##}, timeScale {3}\n", Engine.sceneName, Application.loadedLevel, Time.time, Time.timeScale);
		foreach (GameObject o in Engine.objects.Where(o => o.activeInHierarchy)) {
			s.AppendFormat("  {0}{1} {2}", o.name, o.tag == "Untagged" ? "" : " [" + o.tag + "]", o.transform.position);
			Text text = o.GetComponent<Text>();
			TextMesh mesh = o.GetComponent<TextMesh>();
			Slider slider = o.GetComponent<Slider>();
			Renderer art = o.GetComponent<Renderer>();
			Button button = o.GetComponent<Button>();
			if (text != null)
				s.AppendFormat(invariant, " text \"{0}\" color ({1}, {2}, {3})", text.text, text.color.r, text.color.g, text.color.b);
			if (mesh != null)
				s.AppendFormat(" text \"{0}\"", mesh.text);
			if (slider != null)
				s.AppendFormat(invariant, " value {0:0.###}", slider.value);
			if (button != null && button.image.overrideSprite != null)
				s.Append(" sprite " + button.image.overrideSprite.name);
			if (art != null && !art.enabled)
				s.Append(" hidden");
			s.Append('\n');
		}
		PlayerController pc = Script<PlayerController>();
		if (pc != null)
			s.AppendFormat("player: health {0}, lives {1}\n", pc.Playerhealth, pc.LifeImages.Count(l => l.activeSelf));
		s.AppendFormat("state: gameOver {0}, isDead {1}, haltWeapon {2}, magnetEffect {3}\n", PlayerController.gameOver, PlayerController.isDead, PlayerController.haltWeapon, RewardMover.magnetEffect);
		s.Append("prefs:");
		foreach (var pref in PlayerPrefs.saved)
			s.AppendFormat(" {0}={1}", pref.Key, pref.Value);
		return s.ToString();
	}
}
