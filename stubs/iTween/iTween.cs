// Stand-in for iTween, the outside tweening add-on for Unity (not its code): MoveTo slides an
// object's y to a value over a time, with linear easing whatever the ease type.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {

	public enum EaseType { easeInBack, easeOutBack }
	public enum LoopType { none }

	float fromY, toY, time, elapsed;

	/// <summary>A table of the name and value pairs given.</summary>
	public static Hashtable Hash (params object[] args) {
		var table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	/// <summary>Moves target's y to args "y" over args "time" seconds; a new move replaces the last.</summary>
	public static void MoveTo (GameObject target, Hashtable args) {
		iTween tween = target.GetComponent<iTween>();
		if (tween == null)
			tween = target.AddComponent<iTween>();
		tween.enabled = true;
		tween.fromY = target.transform.position.y;
		tween.toY = (float)args["y"];
		tween.time = (float)args["time"];
		tween.elapsed = 0;
	}

	void Update () {
		elapsed += Time.deltaTime;
		Vector3 p = transform.position;
		p.y = elapsed >= time ? toY : fromY + (toY - fromY) * elapsed / time;
		transform.position = p;
		if (elapsed >= time)
			enabled = false;
	}
}
