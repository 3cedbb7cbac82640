using UnityEngine;

/// <summary>
/// Spins a prop around the Y axis with a turning speed that keeps accelerating.
/// </summary>
public class Rotator : MonoBehaviour {

	float rotateSpeed = 60;
	public float smooth = 5;
	public bool randomRotate = false;

	// Use this for initialization
	void Start () {
		if (randomRotate == true) {
			// With randomRotate on, it picks a random acceleration, possibly negative, between
			// -smooth and smooth.
			smooth = Random.Range (-smooth, smooth);
		}
	}
	
	// Update is called once per frame
	void Update () {


		// smooth is added to the angle's rate each second, so the spin keeps speeding up (or
		// reversing) rather than staying constant.
		rotateSpeed += Time.deltaTime * smooth;
		transform.rotation = Quaternion.Euler (0, rotateSpeed, 0);
	}
}
