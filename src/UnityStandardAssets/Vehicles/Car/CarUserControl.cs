using UnityEngine;

namespace UnityStandardAssets.Vehicles.Car
{
    [RequireComponent(typeof (CarController))]
    public class CarUserControl : MonoBehaviour
    {
        private CarController m_Car; // the car controller we want to use
        public RCCUIController for_key;
        public RCCUIController back_key;
        public RCCUIController left_key;
        public RCCUIController right_key;
        private void Awake()
        {
            // get the car controller
            m_Car = GetComponent<CarController>();
        }


        /// <summary>
        /// Each key ramps from 0 to 1, so opposite keys cancel: holding both gives 0, and one alone
        /// gives ±1.
        /// </summary>
        private void FixedUpdate()
        {
            // pass the input to the car!
            float v = for_key.input + back_key.input*-1;
            float h = left_key.input *-1 + right_key.input;

            // The same value is passed as both accel and footbrake, and the handbrake is always
            // off.
            m_Car.Move(h, v, v, 0f);
        }
    }
}
