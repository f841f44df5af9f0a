using UnityEngine;

/// <summary>
/// The player's shot: flies up its own axis at a steady speed; damage is what it takes from an
/// enemy's health.
/// </summary>
public class BoltMover : MonoBehaviour {

	public float speed;
	public int damage;

	// Update is called once per frame
	void Update () {
		// Scaled by deltaTime, so speed is world units per second.
		transform.Translate(new Vector3(0, 1, 0) * speed * Time.deltaTime);
	}
}
