using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the host's own scenes through its commands, as a user would.</summary>
static class H {

	/// <summary>Loads a scene from cleared prefs, with the prefs that earlier play would have left.</summary>
	public static void Load (string scene, params (string key, int value)[] prefs) {
		Scenes.Register();
		PlayerPrefs.DeleteAll();
		foreach (var p in prefs)
			PlayerPrefs.SetInt(p.key, p.value);
		Time.timeScale = 1;
		Assert.StartsWith("loaded", Host.Run("load " + scene));
	}

	public static string Do (string command) { return Host.Run(command); }
	public static void Run (float seconds) { Engine.Run(seconds); }
	public static GameObject Find (string name) { return GameObject.Find(name); }
	public static T Get<T> (string name) { return GameObject.Find(name).GetComponent<T>(); }
	public static int Pref (string key) { return PlayerPrefs.GetInt(key); }
	public static int Count (string name) { return Engine.objects.Count(o => o.name == name); }
	public static PlayerController Player { get { return Get<PlayerController>("Player"); } }
	public static float Distance (Vector3 a, Vector3 b) { return (a - b).magnitude; }

	/// <summary>Degrees turned about center, counterclockwise, going from one position to another.</summary>
	public static float Turned (Vector3 from, Vector3 to, Vector3 center) {
		Vector3 a = from - center, b = to - center;
		return (Mathf.Atan2(b.y, b.x) - Mathf.Atan2(a.y, a.x)) * Mathf.Rad2Deg;
	}

	/// <summary>Places one of the scene's prefabs and returns the placed object.</summary>
	public static GameObject Spawn (string prefab, float x, float y) {
		Assert.StartsWith("spawned", Host.Run(FormattableString.Invariant($"spawn {prefab} {x} {y}")));
		return Engine.objects.Last(o => o.name == prefab);
	}
}
