using UnityEngine;

/// <summary>
/// How much health this boss shot takes from the player when it hits.
/// </summary>
public class BossRocket : MonoBehaviour {

	public int DamageToPlayer;
}
