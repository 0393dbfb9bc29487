/*
 * Moves this object to Game_manager's respawn target after it stays nearly still for longer than
 * time_out seconds.
 */
using UnityEngine;

public class respawner : MonoBehaviour {
	float time_left;
	public Transform target;
	public float time_out = 2;

	// Use this for initialization
	void Start () {
		time_left = time_out;
	}
	
	// Update is called once per frame
	void Update () {
		target = GameObject.Find("Game_Manager").GetComponent<Game_manager>().respawn_target;
		if (target == null) {
			// With no target, the timer stops, and it resumes once a target exists.
			return;
		}

		// Any speed of 1 or more resets the timer, so the car must stay slow without a break.
		if (GetComponent<Rigidbody>().velocity.magnitude < 1) {
			time_left = time_left - Time.deltaTime;
			if ( time_left < 0 ){
				time_left = time_out;
				respawn();
			}
		}else{
			time_left = time_out;
		}

	}

	public void respawn() {
		transform.position = target.position;
		transform.rotation = target.rotation;
	}
}
