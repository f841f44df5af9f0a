/*
 * Plays the Main scene through the host's drag, fire, wait, spawn, pref and respawn commands and
 * H.Run. It then checks the ship's position, health and lives, the bolts, enemies and pickups in
 * the scene, and the saved prefs. Each case loads Main again, so prefs and objects start only from
 * the pairs given. Timing matters throughout: with nothing firing, Time.timeScale is 0.5, so a
 * real second is about half a second of game time. A wait of 0.02 gives a frame for contacts to be
 * handled.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests {

	/// <summary>
	/// Where a respawned ship and the shield that follows it are expected to be.
	/// </summary>
	static readonly Vector3 spawnPoint = new Vector3(0, -3, 0);

	[Fact]
	public void DraggingMovesTheShipWithinItsBounds () {
		H.Load("Main");
		H.Do("drag 3 1");
		Assert.Equal(new Vector3(3, 1, 0), H.Find("Player").transform.position);
		H.Do("drag -20 20");
		// Dragging to -20, 20 must clamp the ship to x -7.5 and y 4.5.
		Assert.Equal(new Vector3(-7.5f, 4.5f, 0), H.Find("Player").transform.position);
	}

	[Fact]
	public void FireShootsAVolleyPerFireRateAtFullSpeedAndPickupsSwitchTheVolleyForAWhile () {
		H.Load("Main", ("Vehicle", 1), ("carDshot1", 1));
		// Without firing the scale is 0.5. Fire must raise it to 1 while it lasts, and the scale
		// must drop back once it stops.
		Assert.Equal(0.5f, Time.timeScale);
		H.Do("fire 1");
		Assert.Equal(1f, Time.timeScale);
		// One second of fire must leave 4 or 5 Bolts, each directly above the ship at x 0.
		Assert.InRange(H.Count("Bolt"), 4, 5);
		Assert.All(Engine.objects.Where(o => o.name == "Bolt"), b => Assert.Equal(0, b.transform.position.x));
		// Shots fly up at 10 a second of game time.
		float top = Engine.objects.Where(o => o.name == "Bolt").Max(o => o.transform.position.y), time = Time.time;
		H.Run(1);
		Assert.Equal(0.5f, Time.timeScale);
		Assert.InRange(H.Count("Bolt"), 4, 5);
		// After H.Run(1) at half speed, Time.time - time is about 0.5, so the top bolt must be
		// about 5 higher, checked to 3 decimals.
		Assert.Equal(top + 10 * (Time.time - time), Engine.objects.Where(o => o.name == "Bolt").Max(o => o.transform.position.y), 3);

		// 1 + 1 bought second of Bullet2, drained every frame: 8 volleys of two, one a 0.26 s
		// (13 frames), then the plain shot again.
		H.Spawn("Bullet2", 0, -3);
		H.Do("wait 0.02");
		// Bolts already flying are counted first, so only the plain shots fired after Bullet2 runs
		// out are measured.
		int bolts = H.Count("Bolt");
		H.Do("fire 3");
		Assert.Equal(16, H.Count("Bolt2"));
		Assert.InRange(H.Count("Bolt") - bolts, 3, 4);
		// The two Bolt2 shots of each volley leave at x -0.3 and 0.3.
		Assert.Equal(new[] { -0.3f, 0.3f }, Engine.objects.Where(o => o.name == "Bolt2").Select(o => o.transform.position.x).Distinct().OrderBy(x => x));

		H.Spawn("Bullet3", 0, -3);
		H.Do("wait 1");
		H.Do("fire 0.1");
		// Bullet3 must still be active after a wait of 1 s, and 0.1 s of fire must give one volley
		// of three Bolt3.
		Assert.Equal(3, H.Count("Bolt3"));
	}

	[Fact]
	public void EachHitTakesItsDamageAndTheHitAfterZeroHealthCostsALife () {
		// Each entry is a prefab, the x to spawn it at (y is -3, on the ship), and the damage it
		// must take from 100 health.
		var hits = new[] { ("Hazard", 0f, 20), ("ShipBolt", 0f, 50), ("SmallShip", 0.9f, 30), ("Enemy1Bolt", 0f, 50), ("BossBolt", 0f, 40), ("Rocket", 0f, 60), ("BossRing", 0f, 70) };
		foreach (var (prefab, x, damage) in hits) {
			H.Load("Main");
			H.Spawn(prefab, x, -3);
			H.Do("wait 0.02");
			Assert.Equal(100 - damage, H.Player.Playerhealth);
			Assert.Equal(0, H.Count(prefab));
			// With health forced to 0, the same hit must remove Life3 instead.
			H.Player.Playerhealth = 0;
			H.Spawn(prefab, x, -3);
			H.Do("wait 0.02");
			Assert.Equal(0, H.Count(prefab));
			Assert.Null(H.Find("Life3"));
		}
	}

	[Fact]
	public void LostLivesShakeTheCameraRespawnTheShipAndTheThirdEndsTheGame () {
		H.Load("Main");
		Transform camera = H.Find("Main Camera").transform;
		GameObject player = H.Find("Player");
		H.Do("drag 3 -2");
		H.Player.Playerhealth = 0;
		H.Spawn("Hazard", 3, -2);
		H.Do("wait 0.04");
		Assert.Null(H.Find("Life3"));
		// Main Camera rests at 0, 0, -10. A lost life must shake it by between 1e-4 and 0.15, and
		// it must be back 2.1 s later.
		Assert.InRange(H.Distance(camera.position, new Vector3(0, 0, -10)), 1e-4f, 0.15f);
		// Right after the lost life the ship is hidden and cannot be touched. About 4 s later it
		// is back at spawnPoint with 100 health and a Shield on it.
		Assert.False(player.GetComponent<Renderer>().enabled || player.GetComponent<BoxCollider2D>().enabled);
		// Not firing, the game runs at half speed: 2.1 s is about a second of game time.
		H.Run(2.1f);
		Assert.Equal(new Vector3(0, 0, -10), camera.position);
		Assert.False(player.GetComponent<Renderer>().enabled);
		H.Run(2);
		Assert.Equal((spawnPoint, 100), (player.transform.position, H.Player.Playerhealth));
		Assert.True(player.GetComponent<Renderer>().enabled && player.GetComponent<BoxCollider2D>().enabled);
		Assert.Equal(spawnPoint, H.Find("Shield").transform.position);

		// Enemy1 and Boss bodies cost a life at once, whatever the health.
		H.Do("drag 3 -3");
		H.Spawn("Enemy1", 3, -3);
		H.Do("wait 0.02");
		Assert.Null(H.Find("Life2"));
		// H.Run(4.1f) waits out the respawn before the next body hits, as the 2.1 + 2 s above did.
		H.Run(4.1f);
		H.Do("drag -3 -3");
		H.Spawn("Boss", -3, -3);
		H.Do("wait 0.02");
		Assert.Null(H.Find("Life1"));
		// Losing Life1 sets all three static flags. Five seconds later the ship stays hidden, and
		// fire makes no Bolt.
		Assert.True(PlayerController.gameOver && PlayerController.isDead && PlayerController.haltWeapon);
		H.Run(5);
		Assert.False(player.GetComponent<Renderer>().enabled || player.GetComponent<BoxCollider2D>().enabled);
		H.Do("fire 1");
		Assert.Equal(0, H.Count("Bolt"));

		// respawn must restore three lives and clear gameOver and isDead, so the next hit costs
		// Life3 again.
		H.Do("respawn");
		H.Do("wait 0.02");
		Assert.Equal(3, H.Player.LifeImages.Count(l => l.activeSelf));
		Assert.False(PlayerController.gameOver || PlayerController.isDead);
		Assert.True(player.GetComponent<Renderer>().enabled);
		H.Do("drag 3 -3");
		Assert.Null(H.Find("Life3"));
		Assert.NotNull(H.Find("Life2"));

		// Two bodies that touch the ship in one frame cost one life.
		H.Run(4.1f);
		H.Spawn("Enemy1", -3, 0);
		H.Spawn("Enemy1", -3, 0);
		// Both Enemy1 sit at -3, 0, and the ship is dragged onto them at once.
		H.Do("drag -3 0");
		Assert.Null(H.Find("Life2"));
		Assert.NotNull(H.Find("Life1"));
		Assert.False(PlayerController.gameOver);
	}

	[Fact]
	public void PickupsAddCoinsPullPointsShieldTheShipAndSaveDiamonds () {
		H.Load("Main", ("Vehicle", 2), ("car2health", 200), ("carMAG2", 1), ("carShield2", 2), ("TotalCoins", 5));
		// car2health 200 starts the ship at 300, which is 100 plus the bought amount. A
		// PointReward gives 10 coins (5 to 15), and a Diamond sets the Diamond pref to 1.
		Assert.Equal(300, H.Player.Playerhealth);
		H.Spawn("PointReward", 0, -3);
		H.Spawn("Diamond", 0, -3);
		H.Do("wait 0.02");
		Assert.Equal((15, 1), (H.Pref("TotalCoins"), H.Pref("Diamond")));

		// Shield: 3 + 2 bought seconds of game time, at half speed.
		H.Spawn("ShieldReward", 0, -3);
		H.Do("wait 0.02");
		Assert.Equal(spawnPoint, GameObject.FindGameObjectWithTag("protectShield").transform.position);
		// 5 s of game time at scale 0.5 is about 10 real seconds: the shield is still up at 9.7 s
		// and gone by 10.3 s.
		H.Run(9.7f);
		Assert.NotNull(GameObject.FindGameObjectWithTag("protectShield"));
		H.Run(0.6f);
		Assert.Null(GameObject.FindGameObjectWithTag("protectShield"));

		// Magnet: 3 + 1 bought seconds of game time, at half speed, with or without point rewards on
		// screen; one that appears under it is pulled at 6 a second of game time.
		H.Do("drag -20 -20");
		Vector3 ship = H.Find("Player").transform.position;
		H.Spawn("Magnet", ship.x, ship.y);
		// H.Run(5) passes before any point reward appears, so the magnet must already be on with
		// none on screen.
		H.Run(5);
		GameObject point = H.Spawn("PointReward", 7, 4);
		H.Do("wait 0.02");
		float before = H.Distance(point.transform.position, ship);
		H.Run(1);
		Assert.True(RewardMover.magnetEffect);
		// At 6 per game second, one real second at half speed pulls the point about 3 closer,
		// checked to 1 decimal.
		Assert.Equal(before - 3, H.Distance(point.transform.position, ship), 1);
		H.Run(1.9f);
		Assert.True(RewardMover.magnetEffect);
		H.Run(0.2f);
		// 4 game seconds is about 8 real seconds: the magnet is on at 7.92 s and off by 8.12 s.
		Assert.False(RewardMover.magnetEffect);
		H.Run(12);
		// Once the magnet is off, the point returns to circling at radius 1.5 about the origin.
		Assert.Equal(1.5f, H.Distance(point.transform.position, new Vector3()), 2);
	}

	[Fact]
	public void SmallShipEntersCirclesFacingThePlayerFiresWhileItLivesAndDiesToShots () {
		H.Load("Main", ("TotalCoins", 0));
		GameObject ship = H.Spawn("SmallShip", -4, 4);
		Vector3 center = new Vector3(0, 2, 0);
		H.Do("wait 0.02");
		// A SmallShip fires one ShipBolt within its first frame.
		Assert.Equal(1, H.Count("ShipBolt"));
		// Its shots fly to where the player was, so the player moves out of their way.
		H.Do("drag -5 -3");
		H.Run(2.5f);
		Assert.Equal(2, H.Distance(ship.transform.position, center), 2);
		Vector3 from = ship.transform.position;
		H.Run(2);
		// Once settled 2 from center (0, 2), it must turn 45° counterclockwise in 2 real seconds.
		// Its rotated x axis must point at the player, and a second ShipBolt must appear by 6.1 s.
		Assert.Equal(45, H.Turned(from, ship.transform.position, center), 0);
		Vector3 facing = ship.transform.rotation * new Vector3(1, 0, 0);
		Assert.True(H.Distance(facing, (H.Find("Player").transform.position - ship.transform.position).normalized) < 0.1f);
		Assert.Equal(1, H.Count("ShipBolt"));
		H.Run(1.6f);
		Assert.Equal(2, H.Count("ShipBolt"));

		// A Boss at the spawn point takes each respawned life until the game is over.
		H.Do("drag 5 -3");
		H.Spawn("Boss", 5, -3);
		H.Spawn("Boss", 0, -3);
		H.Run(9);
		Assert.True(PlayerController.gameOver);
		int fired = H.Count("ShipBolt");
		H.Run(7);
		// Once gameOver is set, no ShipBolt is added in the next 7 seconds.
		Assert.Equal(fired, H.Count("ShipBolt"));

		foreach (int health in new[] { 10, 0 }) {
			H.Spawn("Bolt", ship.transform.position.x, ship.transform.position.y);
			H.Do("wait 0.02");
			// Each Bolt takes 10 health: 10, then 0, and the ship still lives at 0 while the Bolt
			// is used up.
			Assert.Equal((health, 0), (ship.GetComponent<smallShipeBehaviour>().health, H.Count("Bolt")));
		}
		H.Spawn("Bolt", ship.transform.position.x, ship.transform.position.y);
		H.Do("wait 0.02");
		Assert.False(ship);
		// The third Bolt destroys it, leaving one Explosion, 25 coins from 0, and exactly one
		// reward of the six kinds.
		Assert.Equal((1, 25), (H.Count("Explosion"), H.Pref("TotalCoins")));
		string[] rewards = { "PointReward", "ShieldReward", "Magnet", "Bullet2", "Bullet3", "Diamond" };
		Assert.Equal(1, rewards.Sum(H.Count));
	}

	[Fact]
	public void EnemyShotsFlyToNearWhereThePlayerWasOrDownTheirTurnedAxis () {
		H.Load("Main");
		GameObject bolt = H.Spawn("ShipBolt", 0, 4);
		H.Do("wait 0.02");
		H.Do("drag 6 -3");
		H.Run(4);
		// The ShipBolt keeps heading for the player's old spot near x 0 and ends at y -3 even
		// though the player has moved to 6, -3.
		Assert.Equal(-3, bolt.transform.position.y, 3);
		Assert.InRange(bolt.transform.position.x, -1, 1);
		Object.Destroy(H.Find("Player"));
		H.Do("wait 0.04");
		// Once Player is destroyed, the bolt must be gone within 0.04 s.
		Assert.False(bolt);

		H.Load("Main");
		GameObject enemy1Bolt = H.Spawn("Enemy1Bolt", 0, 2);
		enemy1Bolt.transform.rotation = Quaternion.AngleAxis(90, Vector3.forward);
		H.Do("wait 0.02");
		Vector3 start = enemy1Bolt.transform.position;
		H.Run(2);
		// Turned 90° about z, the Enemy1Bolt's downward axis points to +x, so it moves 3 along x
		// in 2 real seconds at half speed.
		Assert.Equal(0, H.Distance(start + new Vector3(3, 0, 0), enemy1Bolt.transform.position), 3);
	}

	[Fact]
	public void HazardsFallAtTheirSpeedWhateverTheFrameRate () {
		H.Load("Main");
		GameObject hazard = H.Spawn("Hazard", 5, 4);
		foreach (string run in new[] { "wait 2", "fire 1" }) {
			float y = hazard.transform.position.y, time = Time.time;
			H.Do(run);
			// Under wait (half speed) and under fire (full speed) alike, the hazard must fall 2
			// per second of Time.time, so its speed follows game time rather than frames.
			Assert.Equal(2 * (Time.time - time), y - hazard.transform.position.y, 3);
		}
	}

	[Fact]
	public void RewardsFlyToTheirEntryThenCircleAndOnlyPointRewardsStopUnderTheMagnet () {
		H.Load("Main");
		GameObject point = H.Spawn("PointReward", 1.5f, 4), shield = H.Spawn("ShieldReward", 1.5f, 4), magnet = H.Spawn("Magnet", 1.5f, -4);
		H.Do("wait 0.02");
		H.Run(2);
		// Within about 2 s, rewards spawned at y 4 must reach y 2, and the Magnet spawned at -4
		// must reach -2.
		Assert.Equal(2, point.transform.position.y, 1);
		Assert.Equal(2, shield.transform.position.y, 1);
		Assert.Equal(-2, magnet.transform.position.y, 1);
		H.Run(2.1f);
		Vector3 from = point.transform.position;
		// By 4.1 s all three must share one point on the circle of radius 1.5 about the origin.
		// Two seconds later each has turned 90° counterclockwise.
		Assert.Equal(1.5f, H.Distance(from, new Vector3()), 2);
		Assert.Equal((from, from), (shield.transform.position, magnet.transform.position));
		H.Run(2);
		Assert.Equal((90, 90, 90), (Mathf.RoundToInt(H.Turned(from, point.transform.position, new Vector3())),
			Mathf.RoundToInt(H.Turned(from, shield.transform.position, new Vector3())), Mathf.RoundToInt(H.Turned(from, magnet.transform.position, new Vector3()))));

		H.Spawn("Magnet", 0, -3);
		H.Do("wait 0.02");
		Vector3 pointAt = point.transform.position, shieldAt = shield.transform.position;
		H.Run(0.5f);
		Assert.Equal(1.5f, H.Distance(shield.transform.position, new Vector3()), 2);
		Assert.NotEqual(shieldAt, shield.transform.position);
		// With a Magnet picked up, only the point reward leaves the circle and closes more than 1
		// on spawnPoint. The shield reward keeps circling at 1.5.
		Assert.True(H.Distance(point.transform.position, spawnPoint) < H.Distance(pointAt, spawnPoint) - 1);
	}

	[Fact]
	public void ShieldsFollowTheShipAndDestroyWhatTheyTouch () {
		H.Load("Main");
		H.Spawn("Shield", 3, 3);
		H.Do("drag 2 -2");
		Assert.Equal(new Vector3(2, -2, 0), H.Find("Shield").transform.position);
		H.Spawn("Hazard", 2, -0.9f);
		H.Spawn("ShipBolt", 2.85f, -2);
		H.Do("wait 0.02");
		// At 2, -0.9 and 2.85, -2, the Hazard and ShipBolt touch the shield. Both are destroyed
		// and health stays 100.
		Assert.Equal((0, 0, 100), (H.Count("Hazard"), H.Count("ShipBolt"), H.Player.Playerhealth));
		H.Run(3.5f);
		Assert.NotNull(H.Find("Shield"));
		H.Run(0.5f);
		// The Shield must last between 3.5 s and 4 s.
		Assert.Null(H.Find("Shield"));

		H.Spawn("ProtectionShield", 0, 0);
		H.Do("drag 2 -2");
		Assert.Equal(new Vector3(2, -2, 0), H.Find("ProtectionShield").transform.position);
		H.Spawn("SmallShip", 3.2f, -2);
		H.Do("wait 0.02");
		// A ProtectionShield also follows the ship and destroys a SmallShip it touches, leaving
		// one Explosion.
		Assert.Equal((0, 1, 100), (H.Count("SmallShip"), H.Count("Explosion"), H.Player.Playerhealth));
	}

	[Fact]
	public void ASecondShieldPickupOnlyExtendsItsTime () {
		H.Load("Main");
		H.Spawn("ShieldReward", 0, -3);
		H.Do("wait 2");
		H.Spawn("ShieldReward", 0, -3);
		H.Do("wait 5");
		Assert.Single(GameObject.FindGameObjectsWithTag("protectShield"));
		H.Do("wait 1.2");
		// Pickups at about 0 s and 2 s leave a single protectShield at 7 s, and it is gone by 8.2
		// s.
		Assert.Empty(GameObject.FindGameObjectsWithTag("protectShield"));
	}
}
