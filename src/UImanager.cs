using UnityEngine;

/// <summary>
/// Play scene state that the other scripts read: the pause flag, the chosen vehicle's bought
/// upgrades, and the score, which goes straight into the coins that the garage and shop spend.
/// </summary>
public class UImanager : MonoBehaviour {

	public static bool GameIsPaused;
	public static int powerHealth;
	public static int increasedDshot;
	public static int increasedMAG;
	public static int increasedShield;

	// Awake runs before any Start, so the player starts with the upgrades already read.
	void Awake () {
		// Upgrades are saved per car, numbered as the "Vehicle" pref.
		int vehicle = PlayerPrefs.GetInt("Vehicle");
		powerHealth = PlayerPrefs.GetInt("car" + vehicle + "health");
		increasedDshot = PlayerPrefs.GetInt("carDshot" + vehicle);
		increasedMAG = PlayerPrefs.GetInt("carMAG" + vehicle);
		increasedShield = PlayerPrefs.GetInt("carShield" + vehicle);
	}

	public static void AddScore (int points) {
		PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + points);
	}
}
