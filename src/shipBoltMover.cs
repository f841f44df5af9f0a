/*
 * Moves enemy bolts on each frame according to their tag. A "smallShipBolt" heads for a point
 * fixed near the player when it spawns, and an "Enemy1Bolt" flies straight along its local down
 * axis.
 */
using UnityEngine;

public class shipBoltMover : MonoBehaviour {

	public static int damageToPlayer = 50;
    GameObject player;

    public float speed;
    public float enemy1speed;

    Vector3 aimPoint;

	// Use this for initialization
	void Start () {
        player = GameObject.FindGameObjectWithTag("Player");
        if (player)
        {
            // x is picked at random within one unit of the player's x, and the aim never changes
            // after that.
            aimPoint = new Vector3(Random.Range(player.transform.position.x - 1, player.transform.position.x+ 1), player.transform.position.y, player.transform.position.z);
        }
	}
	
	// Update is called once per frame
	void Update () {

        if (gameObject.tag == "smallShipBolt")
        {
            if (player)
            {
                transform.position = Vector2.MoveTowards(transform.position, aimPoint, speed * Time.deltaTime);
            }
            else
            {
                // With no player found, or after the player is destroyed, the bolt removes itself.
                Destroy(gameObject);
            }
        }

        if(gameObject.tag == "Enemy1Bolt")
        {
            transform.Translate(-Vector2.up * enemy1speed *Time.deltaTime);
        }
        
	}
}
