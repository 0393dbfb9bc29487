using UnityEngine;


namespace UnityStandardAssets.Utility
{
    public class FollowTarget : MonoBehaviour
    {
        // The target we are following
        public Transform target;
        // The offset from the target
        public Vector3 offset = new Vector3(0f, 7.5f, 0f);
        

        // Update is called once per frame
        private void LateUpdate()
        {       
            // Runs in LateUpdate, after the target has moved this frame. Only the position
            // follows; the rotation never changes.
            transform.position = target.position + offset;    
        }
    }
}
