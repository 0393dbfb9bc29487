using UnityEngine;

#pragma warning disable
namespace UnityStandardAssets.Utility
{
    /// <summary>
    /// Camera that stays distance behind the target's heading and height above it, damping yaw and
    /// height separately.
    /// </summary>
    public class SmoothFollow : MonoBehaviour
    {
        [SerializeField] private Transform target;
        /// <summary>
        /// Damping is a rate per second. At 0 the camera never turns or rises, and once damping
        /// times deltaTime reaches 1 it snaps.
        /// </summary>
        [SerializeField] private float rotationDamping;
        [SerializeField] private float heightDamping;
        [SerializeField] private float distance = 10.0f;
        [SerializeField] private float height = 5.0f;

        // Use this for initialization
        private void Start()
        {
        }

        // Update is called once per frame
        private void LateUpdate()
        {
            // With no target the camera stays where it is.
            if (!target)
                return;

            // Calculate the current rotation angles
            var wantedRotationAngle = target.eulerAngles.y;
            var wantedHeight = target.position.y + height;

            // Starts from the camera's own yaw and height, so the damping carries on from last
            // frame.
            var currentRotationAngle = transform.eulerAngles.y;
            var currentHeight = transform.position.y;

            // Damp the rotation around the y-axis
            currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping*Time.deltaTime);

            // Damp the height
            currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping*Time.deltaTime);

            // Convert the angle into a rotation
            var currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

            // Set the position of the camera on the x-z plane to:
            // distance meters behind the target
            transform.position = target.position;
            // Only yaw is used, so the target's pitch and roll never move the camera. With
            // distance 10 it sits 10 units back along that heading.
            transform.position -= currentRotation*Vector3.forward*distance;

            // Set the height of the camera
            transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);

            // Always look at the target
            transform.LookAt(target);
        }
    }
}
