/*
 * Glides the object to an entry point, then orbits a center point at that fixed offset; Start
 * records the offset and Update switches from gliding to orbiting on arrival.
 */
using UnityEngine;

public class FireRewards : MonoBehaviour {

	Vector3 offset;
	public Transform center;
	public GameObject enterPosition;
	public float degreesPerSecond;
	bool waitMove;
	bool move;


	void Start () {
		waitMove = true;
		move = false;
		offset = enterPosition.transform.position - center.position;
	}
	
	// Update is called once per frame
	void Update () {
		if (waitMove) {
			transform.position = Vector2.MoveTowards(transform.position, enterPosition.transform.position, 2f*Time.deltaTime);
		}

		if (transform.position == enterPosition.transform.position) {
			waitMove = false;
			move = true;
		}

		if (move) {
			// Rotates the offset about the z axis; at 90 degrees per second and 60 fps, that is
			// 1.5 degrees per frame.
			offset = Quaternion.AngleAxis(degreesPerSecond * Time.deltaTime, Vector3.forward) * offset;
			transform.position = center.position + offset;
		}
	}
}
