using UnityEngine;

/// <summary>
/// Keeps the vehicles of the current stage, as SwitchVehicle hands them over, and passes control
/// and the RCC camera from the vehicle being driven to the next one in the list.
/// </summary>
public class SwitchControl : MonoBehaviour
{
    public GameObject[] vehicles;
    int current;

    public void setArrayVehiclesSize(int size)
    {
        vehicles = new GameObject[size];
        current = 0;
    }

    public void setArrayVehicles(GameObject[] vehicles)
    {
        for (int i = 0; i < this.vehicles.Length; i++)
        {
            this.vehicles[i] = vehicles[i];
        }
    }

    public void SwitchVehicle()
    {
        vehicles[current].GetComponent<RCC_CarControllerV3>().enabled = false;
        current = (current + 1) % vehicles.Length;
        vehicles[current].SetActive(true);
        vehicles[current].GetComponent<RCC_CarControllerV3>().enabled = true;
        FindObjectOfType<GameManager>().RCCcamera.GetComponent<RCC_Camera>().SetPlayerCar(vehicles[current]);
    }
}
