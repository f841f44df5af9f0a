/*
 * Flies an enemy ship to its entry marker, then keeps it circling the center at the marker's
 * radius while it turns toward each Player-tagged object. It fires a volley every three seconds
 * until PlayerController.isDead is set. A hit from a bolt lowers health, and a bolt that arrives
 * at zero health or below destroys the ship and grants score and a reward.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class smallShipeBehaviour : MonoBehaviour
{

    public Transform center;
    public float degreesPerSecond;
    GameObject[] players;
    public float turnSpeed;
    Vector3 offset;

    public GameObject enterPosition;
    bool evade=false;

    Vector2 enterStayPosition;
    public int health;
    public GameObject explosion;

    public Transform[] shotSpawn;
    public GameObject Bullet;

    public static int damageToPlayer;
    public int dam2player;

    public int destroyingScore;
    public GameObject[] rewards;

    public GameObject back;

    // Use this for initialization
    void Start()
    {
        back = GameObject.Find("GoBack");
        // The static field is shared by every instance, so the ship that started last sets the
        // value that all readers see.
        damageToPlayer = dam2player;
        offset = enterPosition.transform.position - center.position;

        evade = false;
        StartCoroutine(Shots());
    }

    // Update is called once per frame
    void Update()
    {	
        // The move toward the marker runs at 5 units per second and continues during the orbit,
        // but the orbit's assignment below overrides it.
        transform.position = Vector2.MoveTowards(transform.position, enterPosition.transform.position, 5 * Time.deltaTime);
        if (transform.position == enterPosition.transform.position)
        {
            evade = true;
        }

        players = GameObject.FindGameObjectsWithTag("Player");
        foreach (GameObject player in players)
        {
            if (player)
            {
                Vector3 vectorToTarget = player.transform.position - transform.position;
                // Atan2 gives the angle that points the local x axis at the target, e.g. a target
                // straight above gives 90 degrees.
                float angle = Mathf.Atan2(vectorToTarget.y, vectorToTarget.x) * Mathf.Rad2Deg;
                Quaternion q = Quaternion.AngleAxis(angle, Vector3.forward);
                transform.rotation = Quaternion.Slerp(transform.rotation, q, Time.deltaTime * turnSpeed);
            }
        }
        if (evade == true)
        {
            // Rotating the stored offset about z keeps the radius from Start; at 90
            // degreesPerSecond, one circle takes 4 seconds.
            offset = Quaternion.AngleAxis(degreesPerSecond * Time.deltaTime, Vector3.forward) * offset;
            transform.position = center.position + offset;
        }

    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Bolt")
        {
            // The kill check runs before the damage is subtracted, so health 10 against damage 10
            // takes two bolts.
            if (health <= 0)
            {

                GameObject reward = rewards[Random.Range(0, rewards.Length)];
                UImanager.AddScore(destroyingScore);
                Instantiate(explosion, transform.position, transform.rotation);
                if (Random.value > 0)
                {
                    Instantiate(reward, transform.position, transform.rotation);
                }
                Destroy(other.gameObject);
                Destroy(gameObject);
            }
            else
            {
                health = health - other.gameObject.GetComponent<BoltMover>().damage;
                Destroy(other.gameObject);
            }
        }
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            Instantiate(explosion, transform.position, transform.rotation);

            Destroy(gameObject);
        }
    }

    IEnumerator Shots()
    {
        while (!PlayerController.isDead)
        {
            foreach (Transform shot in shotSpawn)
            {
                Instantiate(Bullet, shot.position, shot.rotation);
            }
            yield return new WaitForSeconds(3f);
        }
    }
}
