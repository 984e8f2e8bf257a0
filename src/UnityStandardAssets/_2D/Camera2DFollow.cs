/*
 * Follows a target along x only, leading it in the direction it moves. Start records the z offset
 * and unparents the camera. Each physics step, if the target moved more than
 * lookAheadMoveThreshold since the last step, the look-ahead becomes lookAheadFactor units in that
 * direction; otherwise it eases back to zero. The camera then smooth-damps toward the target plus
 * the look-ahead, keeping its own y and z.
 */
using UnityEngine;

namespace UnityStandardAssets._2D
{
    public class Camera2DFollow : MonoBehaviour {
        public Transform target;
        public float damping = 1;
        public float lookAheadFactor = 3;
        public float lookAheadReturnSpeed = 0.5f;
        public float lookAheadMoveThreshold = 0.1f;

        private float m_OffsetZ;
        private Vector3 m_LastTargetPosition;
        private Vector3 m_CurrentVelocity;
        private Vector3 m_LookAheadPos;
        Vector3 TempPos;

        // Use this for initialization
        private void Start()
        {
            m_LastTargetPosition = target.position;
            m_OffsetZ = (transform.position - target.position).z;
            transform.parent = null;

            TempPos = new Vector3();
        }

        private void FixedUpdate()
        {
            // only update lookahead pos if accelerating or changed direction
            float xMoveDelta = (target.position - m_LastTargetPosition).x;

            bool updateLookAheadTarget = Mathf.Abs(xMoveDelta) > lookAheadMoveThreshold;

            if (updateLookAheadTarget)
            {
                // Example: with factor 3, a move of +0.2 gives a look-ahead of (3,0,0), and a move
                // of -0.2 gives (-3,0,0).
                m_LookAheadPos = lookAheadFactor*Vector3.right*Mathf.Sign(xMoveDelta);
            }
            else
            {
                m_LookAheadPos = Vector3.MoveTowards (m_LookAheadPos, Vector3.zero, Time.deltaTime*lookAheadReturnSpeed);
            }

            Vector3 aheadTargetPos = target.position + m_LookAheadPos + Vector3.forward*m_OffsetZ;
            Vector3 newPos = Vector3.SmoothDamp(transform.position, aheadTargetPos, ref m_CurrentVelocity, damping);

            TempPos.x = newPos.x;
            // Only the smoothed x is applied; y and z keep their current values.
            TempPos.y = transform.position.y;
            TempPos.z = transform.position.z;
            
            transform.position = TempPos;

            m_LastTargetPosition = target.position;
        }
    }
}
