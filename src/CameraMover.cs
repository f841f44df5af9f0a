using UnityEngine;

/// <summary>
/// Shakes the camera around where it rests, then puts it back.
/// </summary>
public class CameraMover : MonoBehaviour {

	Vector3 restPosition;
	float shakeAmount;
	float shakeTime;

	void Start () {
		restPosition = transform.position;
	}

	/// <summary>
	/// Shakes by up to amount on x and y for duration seconds; a new shake restarts the time.
	/// </summary>
	public void shakeCamera (float amount, float duration) {
		shakeAmount = amount;
		shakeTime = duration;
	}

	// Update is called once per frame
	void Update () {
		if (shakeTime > 0) {
			shakeTime -= Time.deltaTime;
			transform.position = restPosition + new Vector3(Random.Range(-shakeAmount, shakeAmount), Random.Range(-shakeAmount, shakeAmount), 0);
			if (shakeTime <= 0) {
				transform.position = restPosition;
			}
		}
	}
}
