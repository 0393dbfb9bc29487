using UnityEngine;

public class rotate_around : MonoBehaviour {
	public Transform target;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Orbits at 20 degrees per second around the target's vertical axis, one full turn every
		// 18 seconds.
		transform.RotateAround(target.position, Vector3.up, 20 * Time.deltaTime);
		transform.LookAt(target);
	}
}
