/*
 * Runs the race's pause and finish screens. It swaps the gameplay camera and UI for the finish
 * camera with a pause, win or lose panel, mutes the two car audio sources, and asks the branding
 * object to show or remove a banner. Most methods use references that Start finds by object name,
 * so Start must run first.
 */
using UnityEngine;


public class Game_manager : MonoBehaviour {

	public Transform respawn_target;

	/// <summary>
	/// Set by the first end_race call so that later calls return early. Nothing here clears it.
	/// </summary>
	bool race_fin;
	/// <summary>
	/// Flips on each game_pause call, which chooses whether to pause or resume.
	/// </summary>
	bool paused;


	public GameObject fin_cam;
	public GameObject main_cam;

	public GameObject race_won_s;
	public GameObject race_lost_s;
	public GameObject race_paused;
	public GameObject gameplay_s;

	public save_data Saves;

	public AudioClip good_end;
	public AudioClip bad_end;

	public AudioSource ending_AS;

	private AudioSource racer_AS;
	private AudioSource player_AS;

	private branding_script BS;

	// Use this for initialization
	void Start () 
	{
		racer_AS = GameObject.Find("Racer1").GetComponent<AudioSource>();
		player_AS = GameObject.Find("PlayerCar").GetComponent<AudioSource>();
		BS = GameObject.Find("Branding").GetComponent<branding_script>();
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void game_pause()
	{
		if(paused)
		{
			paused = false;
			Time.timeScale = 1;

			fin_cam.SetActive(false);
			main_cam.SetActive(true);

			race_paused.SetActive(false);
			gameplay_s.SetActive(true);

			racer_AS.volume = 1;
			player_AS.volume = 1;

			BS.destroy_banner();
		}
		else
		{
			paused = true;
			race_paused.SetActive(true);

			fin_cam.SetActive(true);
			main_cam.SetActive(false);

			gameplay_s.SetActive(false);

			racer_AS.volume = 0;
			player_AS.volume = 0;

			BS.call_admob_banner();

			Time.timeScale = 0;
		}
	}

	public void end_race(string winner)
	{
		if(race_fin)
			return;
		

		racer_AS.volume = 0;
		player_AS.volume = 0;
		fin_cam.SetActive(true);
		main_cam.SetActive(false);

		gameplay_s.SetActive(false);

		race_fin = true;

		BS.call_admob_banner();

		// A winner other than "Player" or "Racer" still ends the race and shows the finish camera,
		// but no result panel, sound or analytics.
		if(winner == "Player")
		{
			race_won_s.SetActive(true);
			ending_AS.clip = good_end;
			ending_AS.Play();

			BS.call_analytics("win race : "+Saves.level_num);
		}
		if(winner == "Racer")
		{
			race_lost_s.SetActive(true);
			ending_AS.clip = bad_end;
			ending_AS.Play();

			BS.call_analytics("lose race : "+Saves.level_num);
	

		}
	}


	public void again_f()
	{
		BS.destroy_banner();
		// Time.timeScale is global and stays at 0 after a pause, so it must be reset before
		// loading.
		Time.timeScale = 1;
		Application.LoadLevel(Application.loadedLevel);
	}
	
	public void quit_t()
	{
		BS.destroy_banner();
		Time.timeScale = 1;
		Application.LoadLevel("menu");
	}
	
	public void continue_f()
	{
		BS.destroy_banner();
		Time.timeScale =1;
		Saves.advance();
		Application.LoadLevel("loading_scene 2");
	}

	public void more_games()
	{
		Saves.more_game();
	}
	
}
