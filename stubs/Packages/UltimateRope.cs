// Stand-in for the rope package: the rope's current extension grows and shrinks within its
// extensible length. The rope itself is not simulated.
using UnityEngine;

[StandIn]
public class UltimateRope : MonoBehaviour
{
    public enum ERopeExtensionMode { CoilRotationIncrement = 0, LinearExtensionIncrement = 1 }

    public float ExtensibleLength = 10f;
    public float m_fCurrentExtension;

    public void ExtendRope(ERopeExtensionMode eRopeExtensionMode, float fIncrement)
    {
        m_fCurrentExtension = Mathf.Clamp(m_fCurrentExtension + fIncrement, 0f, ExtensibleLength);
    }
}

[StandIn]
public class LogicRopeWithCoil : MonoBehaviour { }
