/*
 * Stores race progress: the level number, an advanced flag and the scene name to load.
 */
using UnityEngine;

public class save_data : MonoBehaviour {
	public int level_num;
	public bool advanced;
	public string lvl_to_load = "map1";
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Levels 1 to 4 map to map1 to map4, and any other value leaves lvl_to_load unchanged.
	/// </summary>
	public void what_scene(){
		if (level_num == 1) {
			lvl_to_load = "map1";
		}
		
		if (level_num == 2) {
			lvl_to_load = "map2";
			
		}
		
		if (level_num==3) {
			lvl_to_load = "map3";
			
		}
		
		if (level_num == 4) {
			lvl_to_load = "map4";
			
		}

	}

	/// <summary>
	/// This does not change lvl_to_load. The new level takes effect only when what_scene runs next.
	/// </summary>
	public void advance(){
		level_num = level_num+1;
		advanced = true;
	}

	public void more_game(){
		GameObject.Find("Branding").GetComponent<branding_script>().call_more_games();
	}
}
