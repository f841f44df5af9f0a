/*
 * A shield that follows the Player with no time limit and, on contact, replaces hazards,
 * projectiles and the two listed enemy types with an explosion effect.
 */
using UnityEngine;

public class ProtectionShield : MonoBehaviour {
	
	GameObject player;
	public GameObject otherExplosion;


	void Update () {
		player = GameObject.FindGameObjectWithTag ("Player");
		transform.position = player.transform.position;
	}
	
	void OnCollisionEnter2D(Collision2D other)
	{
		if (other.gameObject.tag == "Hazards" || other.gameObject.tag == "smallShipBolt" || other.gameObject.tag == "Enemy1Bolt" || other.gameObject.tag == "BossBolt" || 
			other.gameObject.tag == "Rocket" || other.gameObject.tag == "BossRing" || other.gameObject.tag == "Enemy1" || other.gameObject.tag == "SmallShip") 
		{
			// Spawned before Destroy, so it still reads the struck object's position and rotation.
			Instantiate (otherExplosion, other.transform.position, other.transform.rotation);
			Destroy(other.gameObject);
		}
	}
}
