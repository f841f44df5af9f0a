using UnityEngine;

/// <summary>
/// Moves enemy shots: "smallShipBolt" heads for a point near the player, and "Enemy1Bolt" flies
/// straight down its local axis.
/// </summary>
public class shipBoltMover : MonoBehaviour {

	public static int damageToPlayer = 50;
    GameObject targets;

    public float speed;
    public float enemy1speed;

    Vector3 test;

	// Use this for initialization
	void Start () {
        targets = GameObject.FindGameObjectWithTag("Player");
        // The aim point is fixed at spawn, with x randomised within 1 unit of the player, so the
        // shot does not track later movement.
        if (targets)
        {
            test = new Vector3(Random.Range(targets.transform.position.x - 1, targets.transform.position.x+ 1), targets.transform.position.y, targets.transform.position.z);
        }
	}
	
	// Update is called once per frame
	void Update () {

        if (gameObject.tag == "smallShipBolt")
        {
            if (targets)
            {
                // Vector2.MoveTowards drops z, so the bolt travels in the XY plane.
                transform.position = Vector2.MoveTowards(transform.position, test, speed * Time.deltaTime);
            }
            else
            {
                Destroy(gameObject);
            }
        }

        if(gameObject.tag == "Enemy1Bolt")
        {
            transform.Translate(-Vector2.up * enemy1speed *Time.deltaTime);
        }
        
	}
}
