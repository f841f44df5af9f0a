using UnityEngine;



/// <summary>
/// Moves a falling hazard straight down at a steady speed, independent of frame rate.
/// </summary>
public class HazardsMover : MonoBehaviour {

	public float speed;


	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {



		// Scaled by deltaTime, so speed is world units per second.
		transform.Translate(new Vector3(0, -1, 0) * speed * Time.deltaTime);
			
	}


}
