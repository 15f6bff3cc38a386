// Stand-in for the car-controller package's camera and vehicle controller: the camera follows the
// player car from behind at its third-person distance and height; the controller is only switched
// on and off by the game. No driving physics.
using UnityEngine;

[StandIn]
public class RCC_Camera : MonoBehaviour
{
    public float TPSDistance = 6f;
    public float TPSHeight = 2f;
    GameObject playerCar;

    public void SetPlayerCar(GameObject player) { playerCar = player; }

    void LateUpdate()
    {
        if (!playerCar) return;
        Transform car = playerCar.transform;
        transform.position = car.position - car.rotation * Vector3.forward * TPSDistance + Vector3.up * TPSHeight;
        transform.LookAt(car);
    }
}

[StandIn]
public class RCC_CarControllerV3 : MonoBehaviour { }
