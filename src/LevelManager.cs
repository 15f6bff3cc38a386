using System;
using System.Collections;
using UnityEngine;
using UnityStandardAssets.Cameras;

/// <summary>
/// The GamePlay scene's tables of vehicles, farm stages, arrows and spawn points, and the delayed
/// camera and vehicle settings the missions ask for. On Start it activates the root of the farm
/// stage that was chosen.
/// </summary>
public class LevelManager : MonoBehaviour
{
    public PlayerVehicles[] playervehicles;
    public FarmLevels[] farmLevels;
    public FarmLevelsSV[] farmLevelsSV;
    public SwitchVehicle[] sv;
    public ArrowSet[] arrowM;
    public ArrowSet[] arrowLocationSpawn;
    public PlayerSpawns[] playerSpawns;

    void Start()
    {
        // "Field" is the chosen farm (1 to 6); its saved stage string ends in the stage digit.
        int field = PlayerPrefs.GetInt("Field");
        string stage = PlayerPrefs.GetString(field.ToString());
        farmLevels[field - 1].Levels[stage[stage.Length - 1] - '1'].SetActive(true);
    }

    public IEnumerator LateFreeCamaraSet(GameObject target, float time)
    {
        yield return new WaitForSeconds(time);
        FindObjectOfType<GameManager>().freeLookCamera.GetComponent<FreeLookCam>().SetTarget(target.transform);
    }

    public IEnumerator LateFreeCamaradistanceset(float distance, float time)
    {
        yield return new WaitForSeconds(time);
        FindObjectOfType<GameManager>().freeLookCamera.GetComponent<ProtectCameraFromWallClip>().closestDistance = distance;
    }

    public IEnumerator ObjectonOff(GameObject obj, bool value, float time)
    {
        yield return new WaitForSeconds(time);
        obj.SetActive(value);
    }

    public IEnumerator RCCcameraSetting(float distance, float height, float time)
    {
        yield return new WaitForSeconds(time);
        RCC_Camera camera = FindObjectOfType<GameManager>().RCCcamera.GetComponent<RCC_Camera>();
        camera.TPSDistance = distance;
        camera.TPSHeight = height;
    }

    public IEnumerator VehicleWeight(float mass, float drag, GameObject vehicle, float time)
    {
        yield return new WaitForSeconds(time);
        Rigidbody body = vehicle.GetComponent<Rigidbody>();
        body.mass = mass;
        body.drag = drag;
    }

    /// <summary>
    /// Freezes (value true) or frees the second vehicle of the given player vehicle level, as
    /// Enterance.lateFreezVehicle freezes it; obj is not used.
    /// </summary>
    public IEnumerator lateFreezVehicle(int level, GameObject obj, float time, bool value)
    {
        yield return new WaitForSeconds(time);
        playervehicles[level].Vehicles[1].GetComponent<Rigidbody>().constraints = value ? RigidbodyConstraints.FreezeAll : RigidbodyConstraints.None;
    }

    [Serializable]
    public class PlayerVehicles
    {
        public GameObject[] Vehicles;
    }

    [Serializable]
    public class FarmLevels
    {
        public GameObject[] Levels;
    }

    [Serializable]
    public class FarmLevelsSV
    {
        public SwitchVehicle[] Levels;
    }

    [Serializable]
    public class ArrowSet
    {
        public GameObject[] arrows;
    }

    [Serializable]
    public class PlayerSpawns
    {
        public GameObject[] VehiclesSpawns;
    }
}
