/*
 * Shows or hides a marker for whether a traffic vehicle is criminal, and on a crash asks that
 * vehicle's traffic generator to remove it.
 */
using UnityEngine;

public class CriminalController : MonoBehaviour {

    public bool isCriminal;
    public GameObject criminalMark;

    public void Reset() {
        isCriminal = false;
        criminalMark.SetActive(isCriminal);
    }

    public void Init() {
        criminalMark.SetActive(isCriminal);
    }
    
    public void OnCrashed() {
        Log.i("criminal crashed");
        TrafficVehicleController vehicle = GetComponent<TrafficVehicleController>();
        vehicle.trafficGenerator.onVehicleRemoved(vehicle);
    }
}
