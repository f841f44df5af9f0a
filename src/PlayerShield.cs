/*
 * A temporary shield that follows the tagged Player each frame, is removed after two seconds, and
 * deletes any hazards and enemy projectiles it touches.
 */
using UnityEngine;

public class PlayerShield : MonoBehaviour {

	GameObject player;
	
	void Update () {
		player = GameObject.FindGameObjectWithTag ("Player");
		transform.position = player.transform.position;
		Destroy (gameObject, 2f);
	}

	void OnCollisionEnter2D(Collision2D other)
	{
		if (other.gameObject.tag == "Hazards" || other.gameObject.tag == "smallShipBolt" || other.gameObject.tag == "Enemy1Bolt" || 
			other.gameObject.tag == "BossBolt" || other.gameObject.tag == "Rocket" || other.gameObject.tag == "BossRing") 
		{
			Destroy(other.gameObject);
		}
	}
}
