using UnityEngine;

/// <summary>
/// How much health the boss's ring takes from the player when it hits.
/// </summary>
public class BossRing : MonoBehaviour {

	public int damage2Player;
}
