/*
 * Places the listed traffic vehicles into fixed lanes at start: entry i of targetVehicles goes to
 * lane laneIndexes[i], whose x comes from TrafficGenerator.LANES, so laneIndexes needs at least as
 * many entries, each from 0 to 3.
 */
using UnityEngine;

public class Tester : 
    MonoBehaviour
{
    public TrafficVehicleController[] targetVehicles;
    public int[] laneIndexes;

    // Use this for initialization
    void Start () {
	    for(int i = 0; i< targetVehicles.Length;i++)
        {
            targetVehicles[i].setLane( laneIndexes[i], TrafficGenerator.LANES[ laneIndexes[i] ] );
        }
	}
}
