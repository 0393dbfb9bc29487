/*
 * Waits the set time, plays the end clip and loads the next scene one second later. For a dynamic
 * scene, it also takes the scene name from save_data, reports it to analytics, shows an
 * interstitial ad and hides the scene object.
 */
using UnityEngine;
using System.Collections;

public class Loading_scene : MonoBehaviour {
	public bool dynamic_scene;
	public string scene_to_load;
	public float seconds_to_wait;
	public save_data Saves;
	public AudioClip end;
	public AudioSource AS;
	public GameObject scene;

	// Use this for initialization
	void Start () {
		StartCoroutine(wait_load(seconds_to_wait));
	}
	
	 public IEnumerator wait_load( float secs ){
		// This runs before the wait so that lvl_to_load matches level_num when it is read.
		Saves.what_scene();
		
		yield return new WaitForSeconds(secs);
		if (dynamic_scene) {
			// This replaces the scene name set in the inspector.
			scene_to_load = Saves.lvl_to_load;

			GameObject.Find("Branding").GetComponent<branding_script>().call_analytics("Starting Level "+scene_to_load) ;
		}
			

			AS.loop = false;
			AS.clip = end;
			AS.Play();
		// This gives the end clip one second to play before the scene changes.
		yield return new WaitForSeconds(1);
		if (dynamic_scene) {
			GameObject.Find("Branding").GetComponent<branding_script>().call_admob_inter();
			scene.SetActive(false);

		}


		Application.LoadLevel(scene_to_load);

	}


	
	// Update is called once per frame
	void Update () {
		
	}
}
