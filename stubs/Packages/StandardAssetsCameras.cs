// Stand-in for the Standard Assets camera rigs (UnityStandardAssets.Cameras): the free-look rig
// follows its target, the look-at rig faces it, and the wall-clip guard keeps its closest distance.
// Nothing is rendered.
using UnityEngine;

namespace UnityStandardAssets.Cameras
{
    public abstract class AbstractTargetFollower : MonoBehaviour
    {
        protected Transform m_Target;

        public virtual void SetTarget(Transform newTransform) { m_Target = newTransform; }
    }

    public class FreeLookCam : AbstractTargetFollower
    {
        public float m_TiltMax = 75f;

        void LateUpdate()
        {
            if (m_Target) transform.position = m_Target.position;
        }
    }

    public class LookatTarget : AbstractTargetFollower
    {
        void LateUpdate()
        {
            if (m_Target) transform.LookAt(m_Target);
        }
    }

    public class ProtectCameraFromWallClip : MonoBehaviour
    {
        public float closestDistance = 0.5f;
    }
}

namespace UnityStandardAssets.CrossPlatformInput { }
