using UnityEngine;
using UnityEngine.EventSystems;


/// <summary>
/// Touch button whose input ramps up to 1 while held and back down to 0 when released.
/// </summary>
public class RCCUIController : MonoBehaviour , IPointerDownHandler , IPointerUpHandler {

	public float input;
	private bool pressing;
	public float sensitivity = 3f;

	public void OnPointerDown (PointerEventData eventData){ //was called when the button is pressed down
		pressing = true;

	}
	
	public void OnPointerUp (PointerEventData eventData){//was called when the button is released

		pressing = false;

	}
	
	// Update is called once per frame
	 void Update () {
		if (pressing) {
			// At sensitivity 3, input goes from 0 to full in about a third of a second.
			input += Time.deltaTime * sensitivity;
		}else{
			input -=Time.deltaTime * sensitivity;
		}

		if (input < 0f) {
			input = 0f;
		}

		if (input > 1f) {
			input = 1f;
		}

	}
}
