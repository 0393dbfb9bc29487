using UnityEngine;

/// <summary>
/// Trigger marker. A racer advances only when checkpoint_num equals the number it expects next.
/// </summary>
public class checkpoint : MonoBehaviour {

	public int checkpoint_num;
	public bool finish_line;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
