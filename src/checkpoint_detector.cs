/*
 * Player version of the checkpoint tracker. Each frame it updates the lap and race labels and the
 * engine pitch. Checkpoints count only in order, and the finish line counts laps or ends the race
 * as "Player".
 */
using UnityEngine;
using UnityEngine.UI;

public class checkpoint_detector : MonoBehaviour {
	public save_data Saves;
	public int checkpoint_number;
	public Text laps_txt;
	public Text races_txt;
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
		// For example, "Lap 2 / 3".
		laps_txt.text = "Lap " + current_lap + " / "+laps;
		// The race total is fixed at 4, the same as the four maps in what_scene.
		races_txt.text = "Race "+ Saves.level_num + " / 4";

		// Pitch is speed/10 + 1, so a car at 20 m/s plays at 3.
		AS.pitch = RB.velocity.magnitude/10 + 1;
	}

	public void OnTriggerEnter( Collider other ){
		if (other.transform.tag == "finish") {
			if (checkpoint_number == 0) {
				current_lap = 1;
				checkpoint_number = 1;
			}

			// A lap counts only after checkpoints 1 to 5 are passed in order, which brings the
			// counter to 6.
			if (checkpoint_number == 6 && current_lap != laps) {
				checkpoint_number = 1;
				current_lap = current_lap+1;
				
			} 
			else if (checkpoint_number == 6 && current_lap == laps) {
				GameObject.Find("Game_Manager").GetComponent<Game_manager>().end_race("Player");
			}
		}

		if (other.transform.tag == "checkpoint" ) {
			if (other.transform.gameObject.GetComponent<checkpoint>().checkpoint_num == checkpoint_number) {
				checkpoint_number = checkpoint_number +1;
			}
		}
	}
}
