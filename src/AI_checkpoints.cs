/*
 * Tracks a computer racer's progress through numbered checkpoints and laps, and raises its engine
 * sound's pitch with speed. Checkpoints count only in order, the finish line counts a lap once the
 * counter reaches 6, and the final lap ends the race through Game_manager.
 */
using UnityEngine;

public class AI_checkpoints : MonoBehaviour {
	public int checkpoint_number;
	[HideInInspector] public AudioSource AS;
	[HideInInspector] public Rigidbody RB;
	public int laps = 3;
	public int current_lap = 1;
	// Use this for initialization
	void Start () {
		RB = GetComponent<Rigidbody>();
		AS = GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
		// Pitch is speed/8 + 1, so a car at rest plays at 1 and one at 16 m/s plays at 3.
		AS.pitch = RB.velocity.magnitude/8 + 1;
	}

	public void OnTriggerEnter( Collider other ){
		if (other.transform.tag == "finish") {
			// A counter of 0 means the race has not started, so the first finish crossing starts
			// lap 1.
			if (checkpoint_number == 0) {
				current_lap = 1;
				checkpoint_number = 1;
			}

			// Reaching 6 takes checkpoints 1 to 5 in order.
			if (checkpoint_number == 6 && current_lap != laps) {
				checkpoint_number = 1;
				current_lap = current_lap+1;

			} 
			else if (checkpoint_number == 6 && current_lap == laps) {
				GameObject.Find("Game_Manager").GetComponent<Game_manager>().end_race("Racer");
			}
		}

		if (other.transform.tag == "checkpoint" ) {
			// Checkpoints passed out of order or a second time are ignored.
			if (other.transform.gameObject.GetComponent<checkpoint>().checkpoint_num == checkpoint_number) {
				checkpoint_number = checkpoint_number +1;
			}
		}
	}

}
