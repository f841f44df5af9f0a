using UnityEngine;

/// <summary>
/// Enemy1's shots share one damage value, as the small ships' shots do.
/// </summary>
public class Enemy1Controller : MonoBehaviour {

	public static int enemy1BoltDamage = 50;
}
