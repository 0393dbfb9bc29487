/*
 * Main menu: shows the banner ad on start, starts the game, and opens the more-games link.
 */
using UnityEngine;

public class Menu_script : MonoBehaviour {
	public save_data Saves;
	public AudioClip end;
	public AudioSource AS;


	// Use this for initialization
	void Start () {

		GameObject.Find("Branding").GetComponent<branding_script>().call_admob_banner();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void start_game(){
		// The loading scene's what_scene may replace this value, based on level_num.
		Saves.lvl_to_load = "map1";

		AS.loop = false;
		AS.clip = end;
		AS.Play();

		// call_admob_banner builds a new banner the next time one is needed.
		GameObject.Find("Branding").GetComponent<branding_script>().destroy_banner();
		Application.LoadLevel(  "loading_scene 2");

	}


	public void more_games(){
		GameObject.Find("Branding").GetComponent<branding_script>().call_more_games();
	}
}
