/*
 * Moves a reward in and then orbits it around a center, as FireRewards does, while publishing its
 * point value through a static field. Objects tagged ShieldReward always move; others freeze in
 * place while the shared magnetEffect flag is set.
 */
using UnityEngine;

public class RewardMover : MonoBehaviour {

	/// <summary>
	/// Shared by all instances; each Start overwrites it, so the last reward started sets the
	/// value.
	/// </summary>
	public static int rewardPoint;
	public int rewardPoints;

	Vector3 offset;
	public Transform center;
	public GameObject enterPosition;
	public float degreesPerSecond;
	bool waitMove;
	bool move;
	
	public static bool magnetEffect;

	void Start () {
		rewardPoint = rewardPoints;
		waitMove = true;
		move = false;
		offset = enterPosition.transform.position - center.position;
	}
	
	// Update is called once per frame
	void Update () {

		// ShieldReward ignores magnetEffect; every other tag only moves here while that flag is
		// false.
		if (gameObject.tag == "ShieldReward") 
		{
			if (waitMove) {
			transform.position = Vector2.MoveTowards(transform.position, enterPosition.transform.position, 2f*Time.deltaTime);
			}

			if (transform.position == enterPosition.transform.position) {
				waitMove = false;
				move = true;
			}

			if (move) {
				offset = Quaternion.AngleAxis(degreesPerSecond * Time.deltaTime, Vector3.forward) * offset;
				transform.position = center.position + offset;
			}
		}


		else if (!magnetEffect) 
		{
			if (waitMove) {
				transform.position = Vector2.MoveTowards(transform.position, enterPosition.transform.position, 2f*Time.deltaTime);
			}

			if (transform.position == enterPosition.transform.position) {
				waitMove = false;
				move = true;
			}

			if (move) {
				offset = Quaternion.AngleAxis(degreesPerSecond * Time.deltaTime, Vector3.forward) * offset;
				transform.position = center.position + offset;
			}

		}
	}
}
