// The game's scenes as a Unity scene file would hold them: each scene's objects with their names,
// tags, components, inspector values, children and prefabs. Art is a blank placeholder, a
// Renderer with nothing to draw. The host program and the tests build the scenes through here.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {

	/// <summary>The loaded scene's prefabs, by name, for the spawn command.</summary>
	public static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
	/// <summary>
	/// Set on the first call, so calling Register again adds no scene twice.
	/// </summary>
	static bool registered;

	/// <summary>Registers the scenes that the scripts load, in build order.</summary>
	public static void Register () {
		if (registered)
			return;
		registered = true;
		Add("Splash", Splash);
		Add("MainMenu", () => Empty("MainMenu"));
		Add("Vehicle SelectionNew", Garage);
		Add("UpgradeMenu", Upgrade);
		Add("LevelSelection", () => Empty("LevelSelection"));
		foreach (string play in new[] { "Main", "MainOne", "MainTwo", "MainThree", "MainFour", "MainFive" })
			Add(play, Play);
	}

	/// <summary>Each scene starts with none of the last scene's prefabs.</summary>
	static void Add (string name, System.Action build) {
		Engine.AddScene(name, () => {
			prefabs.Clear();
			build();
		});
	}

	/// <summary>
	/// The parent is set before localPosition, so x and y are offsets from the parent, or world
	/// coordinates when there is none.
	/// </summary>
	static GameObject Obj (string name, float x, float y, Transform parent = null, string tag = "Untagged") {
		var o = new GameObject(name) { tag = tag };
		o.transform.parent = parent;
		o.transform.localPosition = new Vector3(x, y, 0);
		return o;
	}

	static GameObject Art (string name, float x, float y, Transform parent = null, string tag = "Untagged") {
		GameObject o = Obj(name, x, y, parent, tag);
		o.AddComponent<Renderer>();
		return o;
	}

	/// <summary>A garage button: art with a 3D box collider for the camera's ray.</summary>
	static GameObject Button3D (string name, float x, float y, Transform parent = null) {
		GameObject o = Art(name, x, y, parent);
		o.AddComponent<BoxCollider>();
		return o;
	}

	/// <summary>Art with a 2D box collider of the given size.</summary>
	static GameObject Body (string name, string tag, float size, bool trigger = false) {
		GameObject o = Art(name, 0, 0, null, tag);
		BoxCollider2D box = o.AddComponent<BoxCollider2D>();
		box.size = new Vector2(size, size);
		box.isTrigger = trigger;
		return o;
	}

	static GameObject Prefab (GameObject o) {
		// Kept by object name: a later prefab with the same name replaces the earlier one for the
		// spawn command.
		prefabs[o.name] = Engine.Prefab(o);
		return o;
	}

	static Camera Cam (string name, string tag) {
		Camera c = Obj(name, 0, 0, null, tag).AddComponent<Camera>();
		// At z -10 the camera sits in front of the z 0 plane that every object is placed on; the
		// tests expect the camera to come back to this point after a shake.
		c.transform.position = new Vector3(0, 0, -10);
		return c;
	}

	static Text Label (string name, float x, float y) { return Obj(name, x, y).AddComponent<Text>(); }
	static Slider Bar (string name, float x, float y) { return Obj(name, x, y).AddComponent<Slider>(); }

	static void Empty (string name) {
		// The scene only logs this line; it builds no objects.
		System.Console.WriteLine(name + ": no script in src/ for this scene; it loads empty");
	}

	static void Splash () {
		Cam("Main Camera", "MainCamera");
		Obj("SplashScreen", 0, 0).AddComponent<slpashScreenBar>().bar = Bar("LoadingBar", 0, -3);
	}

	static void Garage () {
		Cam("Main Camera", "MainCamera");
		GameObject o = Obj("VehicleSelection", 0, 0);
		VehicleSelection1 s = o.AddComponent<VehicleSelection1>();
		s.sound = o.AddComponent<AudioSource>();
		s.back = Obj("Music", 0, 0).AddComponent<AudioSource>();
		s.HudCamera = Cam("HudCamera", "Untagged");
		s.leftButton = Button3D("LeftArrow", -6, 0);
		s.rightButton = Button3D("RightArrow", 6, 0);
		s.backButton = Button3D("BackButton", -7, 4);
		s.selectButton = Button3D("SelectButton", -2, -3.5f);
		s.upgradeButton = Button3D("UpgradeButton", 2, -3.5f);
		// Only Vehicle1 starts shown, so the garage opens on index 0 with the left arrow hidden.
		s.List = new GameObject[5];
		for (int i = 0; i < 5; i++) {
			s.List[i] = Art("Vehicle" + (i + 1), 0, 0.5f);
			s.List[i].SetActive(i == 0);
		}
		// Vehicle1 has no price. With 250 coins vehicle 2 leaves 150, and 200 coins for vehicle 3
		// is not more than its price.
		s.Vehicle2Price = 100;
		s.Vehicle3Price = 200;
		s.Vehicle4Price = 300;
		s.Vehicle5Price = 400;
		s.lockedImage = Art("LockedImage", 0, 0.5f);
		s.totalEarningTxt = Obj("TotalEarning", 5, 4);
		s.totalEarningTxt.AddComponent<TextMesh>();
		// The dialogs rest out of sight at y -8 and slide in to y 0.01.
		s.cashDialog = Art("CashDialog", 0, -8);
		// The dialog buttons are children, so they slide with their dialog.
		s.cashDialogButton = Button3D("CashDialogButton", 0, -1, s.cashDialog.transform);
		s.unlockDialog = Art("UnlockDialog", 0, -8);
		s.unlockDialogYesButton = Button3D("YesButton", -1.5f, -1, s.unlockDialog.transform);
		s.unlockDialogNoButton = Button3D("NoButton", 1.5f, -1, s.unlockDialog.transform);
		s.showText = Label("ShowText", 0, 3);
		s.TotalCoinsText = Label("TotalCoinsText", 6, 4);
	}

	static void Upgrade () {
		Cam("Main Camera", "MainCamera");
		GameObject o = Obj("UpgradeUI", 0, 0);
		UpgradeUI ui = o.AddComponent<UpgradeUI>();
		o.AddComponent<AudioSource>();
		ui.back = Obj("Music", 0, 0).AddComponent<AudioSource>();
		// All cars start hidden; the tests expect only the chosen vehicle's car to be shown.
		ui.carss = new GameObject[5];
		for (int i = 0; i < 5; i++) {
			ui.carss[i] = Art("Car" + (i + 1), -4, 0);
			ui.carss[i].SetActive(false);
		}
		ui.ErrorText = Label("ErrorText", 0, 4);
		ui.totalCoins = Label("TotalCoins", 6, 4);
		ui.currentHealth = Label("CurrentHealth", 6, 3);
		ui.health_slider = Bar("HealthSlider", 2, 2);
		ui.up_healthy = Label("HealthPrice", 5, 2);
		ui.HP_slider = Bar("HPSlider", 2, 1);
		ui.up_hp = Label("HPPrice", 5, 1);
		ui.MAG_slider = Bar("MagnetSlider", 2, 0);
		ui.up_Mag = Label("MagnetPrice", 5, 0);
		ui.DShot_slider = Bar("DoubleShotSlider", 2, -1);
		ui.up_DShot = Label("DoubleShotPrice", 5, -1);
		ui.shield_slider = Bar("ShieldSlider", 2, -2);
		ui.up_shield = Label("ShieldPrice", 5, -2);
		GameObject drone = Art("DroneButton", 2, -3);
		ui.unlockDroneButton = drone.AddComponent<Button>();
		ui.unlockDroneButton.image = drone.AddComponent<Image>();
		// The tests look for this sprite name on the drone button once the drone is bought.
		ui.unlockedImage = new Sprite { name = "DroneUnlocked" };
		ui.loadingScreen = Art("LoadingScreen", 0, 0);
		ui.loadingScreen.SetActive(false);
	}

	static GameObject Shot (string name, int damage) {
		GameObject o = Prefab(Body(name, "Bolt", 0.3f, true));
		BoltMover bolt = o.AddComponent<BoltMover>();
		bolt.speed = 10;
		bolt.damage = damage;
		return o;
	}

	static Transform[] Spawns (string name, Transform parent, params float[] xs) {
		var spawns = new Transform[xs.Length];
		for (int i = 0; i < xs.Length; i++)
			spawns[i] = Obj(name + (i + 1), xs[i], 0.6f, parent).transform;
		return spawns;
	}

	/// <summary>A reward that flies to its entry point, then circles the reward centre, moved by
	/// RewardMover (points and shield) or FireRewards (the others).</summary>
	static GameObject Reward (string name, string tag, bool rewardMover, Transform center, GameObject enter) {
		GameObject o = Prefab(Body(name, tag, 0.5f));
		if (rewardMover) {
			RewardMover r = o.AddComponent<RewardMover>();
			// Only the PointRewards tag carries points: 10, which takes 5 coins to 15 in the
			// tests.
			r.rewardPoints = tag == "PointRewards" ? 10 : 0;
			r.center = center;
			r.enterPosition = enter;
			r.degreesPerSecond = 90;
		} else {
			FireRewards r = o.AddComponent<FireRewards>();
			r.center = center;
			r.enterPosition = enter;
			r.degreesPerSecond = 90;
		}
		return o;
	}

	/// <summary>The play scene: Main and MainOne to MainFive are the same.</summary>
	static void Play () {
		Cam("Main Camera", "MainCamera").gameObject.AddComponent<CameraMover>();
		Obj("UImanager", 0, 0).AddComponent<UImanager>();
		GameObject explosion = Prefab(Art("Explosion", 0, 0));

		// The player is a scene object, not a prefab; it starts on the SpawnPoint at y -3.
		GameObject player = Body("Player", "Player", 1);
		player.transform.position = new Vector3(0, -3, 0);
		PlayerController pc = player.AddComponent<PlayerController>();
		player.AddComponent<Rigidbody2D>();
		pc.AudioController = player.AddComponent<AudioSource>();
		// The ship is clamped to x -7.5..7.5 and y -4.5..4.5, so a drag to (-20, 20) ends at
		// (-7.5, 4.5).
		pc.xMin = -7.5f;
		pc.xMax = 7.5f;
		pc.yMin = -4.5f;
		pc.yMax = 4.5f;
		pc.fireRate = 0.25f;
		pc.Playerhealth = 100;
		pc.midShotSpawn = Spawns("ShotSpawn", player.transform, 0);
		pc.Bullet2Spawns = Spawns("Bullet2Spawn", player.transform, -0.3f, 0.3f);
		pc.Bullet3Spawns = Spawns("Bullet3Spawn", player.transform, -0.4f, 0, 0.4f);
		pc.bullet = Shot("Bolt", 10);
		pc.Bullet2 = Shot("Bolt2", 15);
		pc.Bullet3 = Shot("Bolt3", 20);
		pc.playerExplosion = Prefab(Art("PlayerExplosion", 0, 0));
		pc.LifeImages = new GameObject[3];
		for (int i = 0; i < 3; i++)
			pc.LifeImages[i] = Art("Life" + (i + 1), -7.5f + i * 0.6f, 4.5f);
		pc.spawnPosition = Obj("SpawnPoint", 0, -3).transform;
		GameObject shield = Prefab(Body("Shield", "Untagged", 1.6f));
		shield.AddComponent<PlayerShield>();
		// A private [SerializeField] field, set as the inspector sets it.
		typeof(PlayerController).GetField("Shield", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(pc, shield);
		pc.ShieldReward = Prefab(Body("ProtectionShield", "protectShield", 1.6f));
		pc.ShieldReward.AddComponent<ProtectionShield>().otherExplosion = explosion;

		HazardsMover hazard = Prefab(Body("Hazard", "Hazards", 1)).AddComponent<HazardsMover>();
		hazard.speed = 2;
		hazard.gameObject.AddComponent<HazardsController>().damegeToPlayer = 20;
		shipBoltMover enemy1Bolt = Prefab(Body("Enemy1Bolt", "Enemy1Bolt", 0.3f)).AddComponent<shipBoltMover>();
		enemy1Bolt.enemy1speed = 3;
		Prefab(Body("BossBolt", "BossBolt", 0.3f)).AddComponent<BossBolt>().DamageToPlayer = 40;
		Prefab(Body("Rocket", "Rocket", 0.4f)).AddComponent<BossRocket>().DamageToPlayer = 60;
		Prefab(Body("BossRing", "BossRing", 0.8f)).AddComponent<BossRing>().damage2Player = 70;
		// Enemy1 and Boss are bodies only, with no script.
		Prefab(Body("Enemy1", "Enemy1", 1));
		Prefab(Body("Boss", "Boss", 2));

		Transform rewardCenter = Obj("RewardCenter", 0, 0).transform;
		// The entry point is 1.5 from the reward centre, which makes 1.5 the radius the rewards
		// circle at.
		GameObject rewardEnter = Obj("RewardEnterPosition", 1.5f, 0);
		GameObject[] rewards = {
			Reward("PointReward", "PointRewards", true, rewardCenter, rewardEnter),
			Reward("ShieldReward", "ShieldReward", true, rewardCenter, rewardEnter),
			Reward("Magnet", "Magnet", false, rewardCenter, rewardEnter),
			Reward("Bullet2", "Bullet2", false, rewardCenter, rewardEnter),
			Reward("Bullet3", "Bullet3", false, rewardCenter, rewardEnter),
			Reward("Diamond", "Diamond", false, rewardCenter, rewardEnter)
		};

		// This is the same component as Enemy1Bolt, but here speed is set and there enemy1speed.
		shipBoltMover shipBolt = Prefab(Body("ShipBolt", "smallShipBolt", 0.3f)).AddComponent<shipBoltMover>();
		shipBolt.speed = 4;
		GameObject ship = Body("SmallShip", "SmallShip", 1);
		smallShipeBehaviour s = ship.AddComponent<smallShipeBehaviour>();
		// The centre at (0, 2) and the entry at (2, 2) make the ship circle at radius 2.
		s.center = Obj("ShipCenter", 0, 2).transform;
		s.enterPosition = Obj("ShipEnterPosition", 2, 2);
		s.degreesPerSecond = 45;
		s.turnSpeed = 5;
		s.health = 20;
		s.explosion = explosion;
		// One gun, a child 0.6 to the right of the ship's centre, so it turns with the ship.
		s.shotSpawn = new[] { Obj("ShipGun", 0.6f, 0, ship.transform).transform };
		s.Bullet = shipBolt.gameObject;
		s.dam2player = 30;
		s.destroyingScore = 25;
		// When the ship dies the tests expect 25 coins and exactly one of these rewards.
		s.rewards = rewards;
		Prefab(ship);
	}
}
