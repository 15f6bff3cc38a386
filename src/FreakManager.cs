using UnityEngine;
using ControlFreak2;
using ControlFreak2.Internal;
using ControlFreak2.Demos;
using UnityEngine.SceneManagement;

public class FreakManager : MonoBehaviour
{
    public CranController cranControlls;
    private void Update()
    {
        // Casting the axis to int truncates toward zero, so a value such as 0.9 becomes 0, and
        // only a full ±1 moves the crane.
        cranControlls.StateRotatPart = (int)ControlFreak2.CF2Input.GetAxis("TowerCraneL&R");
        cranControlls.StateScroll = (int)ControlFreak2.CF2Input.GetAxis("TowerCraneU&D");
    }
}
