/*
 * Controls the player ship: it follows the pointer while dragged, fires on a timer in one of three
 * shot patterns, and turns collisions into damage, power-ups, score or lost lives. Update counts
 * down the power-up timers, fires while the fire button is held, and pulls point rewards toward
 * the ship while the magnet is active. A damaging hit only lowers Playerhealth until a hit arrives
 * with health at or below zero; that hit calls decreaseLife. decreaseLife either starts the Dead
 * coroutine to respawn, or hides and disables the ship on the last life. The public static flags
 * can be read or set from outside, and a true respawn makes the next Update restore three lives
 * and the ship.
 */
using UnityEngine;
using System.Collections;

public class PlayerController : MonoBehaviour {


	private Vector2 dragPosition;
	public float xMin, xMax, yMin, yMax;

	public Transform[] midShotSpawn;
	public GameObject bullet;
	private float nextFire;
	public float fireRate;
	public GameObject playerExplosion;
	public AudioSource AudioController;
	public int Playerhealth;
	int max_health;
	public static bool gameOver;
	public static bool haltWeapon;
	public static bool isDead;
	public static bool respawn;
	public GameObject[] LifeImages; 
	public Transform spawnPosition;


	int lives = 3;
	public GameObject Bullet2;
	public Transform[] Bullet2Spawns;

	public GameObject Bullet3;
	public Transform[] Bullet3Spawns;
	[SerializeField]
	private GameObject Shield;
	public GameObject ShieldReward;
	bool shieldIsCreated;




	/// <summary>
	/// Chooses the shot pattern: Fire1 spawns bullet at midShotSpawn, Fire2 spawns Bullet2 at
	/// Bullet2Spawns, and Fire3 spawns Bullet3 at Bullet3Spawns.
	/// </summary>
	enum States
	{
		Fire1,
		Fire2,
		Fire3
	}
	States state;

	/// <summary>
	/// One timer serves both Fire2 and Fire3, so a new pickup of either kind replaces what remains
	/// of the other.
	/// </summary>
	float doubleShotTime ;
	float magnetTime ;
	float shieldTime ;
	bool magnetEnabled;
	bool shieldEnabled;

	/// <summary>
	/// max_health is taken after the UImanager.powerHealth bonus is added, so a respawn restores
	/// the boosted value; for example 100 plus 20 restores 120.
	/// </summary>
	void Start()
	{
	
		AudioController.Play();
		respawn = false;
		Playerhealth = Playerhealth + UImanager.powerHealth;
		magnetEnabled = false;
		RewardMover.magnetEffect = false;
		shieldEnabled = false;
		shieldIsCreated = false;
		state = States.Fire1;
		gameOver = false;
		haltWeapon = false;
		isDead = false;
		max_health = Playerhealth;
	}

	// Update is called once per frame
	void Update () {
		if(!UImanager.GameIsPaused)
		{
		// While the game is not paused, it runs at half speed unless the fire button is held,
		// which sets speed back to 1; scaled Time.deltaTime makes the power-up timers follow this
		// speed.
		Time.timeScale = 0.5f;
		}
		// Power-up time drains every frame, as the magnet's and shield's do.
		doubleShotTime -= Time.deltaTime;
		if (Input.GetButton("Fire1") && haltWeapon == false)
		{
			if(!UImanager.GameIsPaused)
			{
			Time.timeScale = 1;
			}
				// Time.time is scaled too, so a fireRate of 0.25 allows one volley per 0.25
				// seconds of game time.
				if(Time.time > nextFire)
				{
				if(state == States.Fire1)
				{
					foreach(Transform shotSpawn in midShotSpawn)
					{
					Instantiate(bullet, shotSpawn.position, shotSpawn.rotation);
					}
				}
				if(state == States.Fire2)
				{
					// The pattern only reverts during a firing frame; that frame spawns nothing
					// but still sets nextFire, so the first basic volley waits one fireRate.
					if(doubleShotTime <= 0)
					{
						state = States.Fire1;
					}
					else
					{
						foreach(Transform shotSpawn in Bullet2Spawns)
						{
							Instantiate(Bullet2, shotSpawn.position, shotSpawn.rotation);
						}
					}
				}
				if(state == States.Fire3)
				{
					if(doubleShotTime <= 0)
					{
						state = States.Fire1;
					}
					else
					{
						foreach(Transform shotSpawn in Bullet3Spawns)
						{
							Instantiate(Bullet3, shotSpawn.position, shotSpawn.rotation);
						}
					}
				}
				nextFire = Time.time + fireRate;
				}
		}
		if(magnetEnabled == true)
		{
			magnetTime -= Time.deltaTime;
			GameObject[] PointRewards = GameObject.FindGameObjectsWithTag("PointRewards");
			foreach (GameObject point in PointRewards) 
			{
			// Each reward moves along the normalized direction to the ship in world space at 6
			// units per scaled second.
			point.transform.Translate((transform.position - point.transform.position).normalized * 6 *Time.deltaTime, Space.World);
			}
			if(magnetTime <= 0)
			{
				RewardMover.magnetEffect = false;
				magnetEnabled = false;
				magnetTime = 0;
			}

		}
		if(shieldEnabled == true)
		{
			shieldTime -= Time.deltaTime;
			if(shieldTime <= 0)
			{
				// The first object tagged protectShield is destroyed, and clearing shieldIsCreated
				// lets the next shield pickup spawn a new one.
				GameObject shield = GameObject.FindGameObjectWithTag("protectShield");
				shieldEnabled = false;
				shieldIsCreated = false;
				Destroy(shield);
			}
		}
		// Restores the full state for a new game: three lives, every life icon, position, health,
		// visibility, collider, weapon and the basic pattern, plus a fresh Shield at the spawn
		// point.
		if (respawn)
		{
			lives = 3;
			gameOver = false;
			isDead = false;
			for (int i = 0; i < LifeImages.Length; i++)
			{

				LifeImages[i].gameObject.SetActive(true);

			}
			this.transform.position = spawnPosition.transform.position;
			Instantiate(Shield, transform.position, transform.rotation);
			Playerhealth = max_health;
			isDead = false;
			haltWeapon = false;
			GetComponent<Renderer>().enabled = true;
			GetComponent<BoxCollider2D>().enabled = true;
			state = States.Fire1;
			respawn = false;
		
		}


	}
	void FixedUpdate()
	{
		// Each physics step stores the pointer's world position, and OnMouseDrag reads it;
		// converting to Vector2 drops z.
		Vector2 drag = Camera.main.ScreenToWorldPoint (Input.mousePosition);
		dragPosition = GetComponent<Rigidbody2D>().position;
		dragPosition.x = drag.x;
		dragPosition.y = drag.y;

	}
		

	/// <summary>
	/// For each damaging tag, health is reduced while it is above zero, so it can go negative. For
	/// example, 10 health hit for 15 leaves -5, and the ship survives until the next hit costs a
	/// life.
	/// </summary>
	void OnCollisionEnter2D(Collision2D other)
	{
		if(other.gameObject.tag == "Hazards"){

			if(Playerhealth <= 0)
			{
			Instantiate (playerExplosion, transform.position, transform.rotation);


				decreaseLife();
				Destroy(other.gameObject);
			
			}
			else{

			Playerhealth -= other.gameObject.GetComponent<HazardsController>().damegeToPlayer;

			Destroy(other.gameObject);
			}

		}

		if(other.gameObject.tag == "smallShipBolt")
		{
			
			if(Playerhealth <= 0)
			{
				Instantiate (playerExplosion, transform.position, transform.rotation);

				
				decreaseLife();
				 Destroy(other.gameObject);
				
			}
			else
			{
				
				Playerhealth -= shipBoltMover.damageToPlayer;
				
				Destroy(other.gameObject);
			}
		}
		if(other.gameObject.tag == "SmallShip")
		{
			if(Playerhealth <= 0)
			{
				Instantiate (playerExplosion, transform.position, transform.rotation);
				
				
				decreaseLife();
				Destroy(other.gameObject);
				
			}
			else
			{
				
				// This branch leaves the SmallShip in place, while the others destroy the body
				// that hit.
				Playerhealth -= smallShipeBehaviour.damageToPlayer;
			
			}
		}

		if(other.gameObject.tag == "Enemy1Bolt")
		{
			if(Playerhealth <= 0)
			{
				Instantiate (playerExplosion, transform.position, transform.rotation);
				
				
				decreaseLife();
				Destroy(other.gameObject);

			}
			else
			{
				
				Playerhealth -= Enemy1Controller.enemy1BoltDamage;
			
				Destroy(other.gameObject);
			}
		}

		if(other.gameObject.tag == "BossBolt")
		{
			
			if(Playerhealth <= 0)
			{
				Instantiate (playerExplosion, transform.position, transform.rotation);
				
				
				decreaseLife();
				Destroy(other.gameObject);
				
			}
			else
			{
				
				Playerhealth -= other.gameObject.GetComponent<BossBolt>().DamageToPlayer;
			
				Destroy(other.gameObject);
			}
		}

		if(other.gameObject.tag == "Rocket")
		{
			
			if(Playerhealth <= 0)
			{
				Instantiate (playerExplosion, transform.position, transform.rotation);
				
				
				decreaseLife();
				Destroy(other.gameObject);
				
			}
			else
			{
				
				Playerhealth -= other.gameObject.GetComponent<BossRocket>().DamageToPlayer;
			
				Destroy(other.gameObject);
			}
		}

	
		if(other.gameObject.tag == "BossRing")
		{
			
			if(Playerhealth <= 0)
			{
				Instantiate (playerExplosion, transform.position, transform.rotation);				
				
				decreaseLife();
				Destroy(other.gameObject);
				
			}
			else
			{
				
				Playerhealth -= other.gameObject.GetComponent<BossRing>().damage2Player;
				
				Destroy(other.gameObject);
			}
		}

		// Touching Enemy1 or Boss costs a life whatever the health, and neither body is destroyed.
		if(other.gameObject.tag == "Enemy1")
		{		
			Instantiate (playerExplosion, transform.position, transform.rotation);						
			decreaseLife();	
		}

		if(other.gameObject.tag == "Boss")
		{		
			Instantiate (playerExplosion, transform.position, transform.rotation);						
			decreaseLife();				
		}

		if(other.gameObject.tag == "PointRewards")
		{
		
			UImanager.AddScore(other.gameObject.GetComponent<RewardMover>().rewardPoints);
			Destroy(other.gameObject);
		}
		if(other.gameObject.tag == "Bullet2")
		{
			
			
			// A pickup resets the timer to 1 plus UImanager.increasedDshot seconds instead of
			// adding to what remains.
			doubleShotTime = 1 + UImanager.increasedDshot;
			state = States.Fire2;
			Destroy(other.gameObject);
		}
		if(other.gameObject.tag == "Bullet3")
		{
			
			
			doubleShotTime = 1+ UImanager.increasedDshot;
			state = States.Fire3;
			Destroy(other.gameObject);
		}
		if(other.gameObject.tag == "Magnet")
		{
			RewardMover.magnetEffect = true;
			magnetTime = 3 + UImanager.increasedMAG;
			magnetEnabled = true;
			Destroy(other.gameObject);
		}
		if(other.gameObject.tag == "ShieldReward")
		{

				// A second pickup while the shield exists only refreshes its 3 plus
				// increasedShield seconds and does not stack another visual.
				if(!shieldIsCreated)
				{
					Instantiate(ShieldReward, transform.position, transform.rotation);
					shieldIsCreated = true;
				}
				shieldTime = 3 + UImanager.increasedShield;
				shieldEnabled = true;
				Destroy(other.gameObject);
		}
		if(other.gameObject.tag == "Diamond")
		{
			// PlayerPrefs.GetInt returns 0 for a missing key, so the first diamond stores 1.
			PlayerPrefs.SetInt("Diamond", PlayerPrefs.GetInt("Diamond")+ 1);
			Destroy(other.gameObject);
		}
	}
	void OnMouseDrag()
	{
		Vector2 rawPosition = new Vector2(Mathf.Clamp(dragPosition.x, xMin, xMax) ,
		                                          Mathf.Clamp(dragPosition.y, yMin, yMax));

		GetComponent<Rigidbody2D>().position = rawPosition;
	}

	void decreaseLife()
	{
		// A ship already down loses no second life to another body that touched it the same frame.
		if(isDead)
		{
			return;
		}
	// With lives starting at 3, the icon hidden is at the new count: the first loss hides index 2
	// and the last hides index 0. LifeImages must therefore hold at least three entries.
	lives--;
		if(lives > 0)
		{
			GameObject cameraObj = GameObject.FindGameObjectWithTag("MainCamera");
			cameraObj.GetComponent<CameraMover>().shakeCamera(0.1f,1);

			LifeImages[lives].gameObject.SetActive(false);
		StartCoroutine(Dead( ));


		}
		else
		{
		
			LifeImages[lives].gameObject.SetActive(false);
			gameOver = true;
			isDead = true;
			haltWeapon = true;
			GetComponent<Renderer>().enabled = false;
			GetComponent<BoxCollider2D>().enabled = false;
		}

	}

	/// <summary>
	/// Hides the ship and halts the weapon for two scaled seconds. It then puts the ship back at
	/// the spawn point with a Shield, full health and the basic pattern, without touching the lives
	/// count.
	/// </summary>
	IEnumerator Dead() {
		isDead = true;
			haltWeapon = true;
			GetComponent<Renderer>().enabled = false;
			GetComponent<BoxCollider2D>().enabled = false;
			yield return new WaitForSeconds(2);
			
		
			this.transform.position = spawnPosition.transform.position;
			Instantiate(Shield, transform.position, transform.rotation);
			Playerhealth = max_health;
			isDead = false;
			haltWeapon = false;
			GetComponent<Renderer>().enabled = true;
			GetComponent<BoxCollider2D>().enabled = true;
		state = States.Fire1;

	}
}
