using UnityEngine;

/// <summary>
/// How much health a hazard takes from the player when it hits.
/// </summary>
public class HazardsController : MonoBehaviour {

	public int damegeToPlayer;
}
