using UnityEngine;

namespace UnityStandardAssets.Vehicles.Car
{
    /// <summary>
    /// Drives the car along its heading: accel speeds it up to the top speed, a negative footbrake
    /// slows it and then reverses it, the handbrake stops it, and steering turns the heading while
    /// it moves.
    /// </summary>
    public class CarController : MonoBehaviour
    {
        [SerializeField] private float m_MaximumSteerAngle = 60; // degrees per second at full lock
        [SerializeField] private float m_Topspeed = 20;
        [SerializeField] private float m_Acceleration = 10;

        public void Move(float steering, float accel, float footbrake, float handbrake)
        {
            steering = Mathf.Clamp(steering, -1, 1);
            accel = Mathf.Clamp(accel, 0, 1);
            footbrake = Mathf.Clamp(footbrake, -1, 0);
            handbrake = Mathf.Clamp(handbrake, 0, 1);

            var body = GetComponent<Rigidbody>();
            var speed = Vector3.Dot(body.velocity, transform.forward);
            speed += (accel + footbrake)*m_Acceleration*Time.deltaTime;
            speed = Mathf.Clamp(speed*(1 - handbrake), -m_Topspeed, m_Topspeed);

            // A standing car does not turn, and a reversing one turns the other way.
            var turn = steering*m_MaximumSteerAngle*Mathf.Clamp(speed, -1, 1)*Time.deltaTime;
            transform.rotation = Quaternion.Euler(0, turn, 0)*transform.rotation;
            body.velocity = transform.forward*speed;
        }
    }
}
