/*
 * Spawns and recycles traffic around the player. Start builds a fixed pool of inactive vehicle
 * instances from the prefabs; each LateUpdate, unless test is set or state is PAUSED, tries to
 * activate one pooled car in a random lane some distance ahead of the player. vehicleCount tracks
 * live cars: it rises when a car is placed and falls in onVehicleRemoved, which the vehicles call
 * when they drift too far behind or ahead or collide. playerTransform must be assigned before
 * Start, since every pooled car copies it.
 */
using UnityEngine;

public class TrafficGenerator : MonoBehaviour
{
    public delegate void OnTrafficVehicleInitialized(TrafficVehicleController vehicle);
    /// <summary>
    /// Raised after a car is fully set up and activated, with that car as argument.
    /// </summary>
    public event OnTrafficVehicleInitialized OnVehicleInitialized;

    /// <summary>
    /// When true, Start builds no pool and LateUpdate does nothing; initTraffic also sets it when
    /// no prefabs are assigned.
    /// </summary>
    public bool test = false;

    public int totalVehiclesCount = 20;

    public float minGenerationDistance = 30f;
    public float maxGenerationDistance = 50f;

    [HideInInspector]
    public Transform playerTransform;
    public TrafficVehicleController[] vehicles;

    public int maxActiveVehicles = 4;

    /// <summary>
    /// Number of live cars, compared against maxActiveVehicles before each spawn.
    /// </summary>
    public int vehicleCount;

    public bool IsTwoWay = false;

    public TrafficVehicleController[] vehiclesPool;

    /// <summary>
    /// Read by each vehicle: with these defaults it is removed once more than 60 units ahead of or
    /// more than 10 units behind the player on z.
    /// </summary>
    public float aheadRemovingDistance = 60f;
    public float backRemovingDistance = 10f;

    public enum State
    {
        PAUSED,
        RESUMED
    }

    public State state;

    /// <summary>
    /// World x of each lane, index 0 lowest; every lane index used by vehicles refers into this
    /// array.
    /// </summary>
    public static float[] LANES = { -5.08f, -1.79f, 1.79f, 5.08f };


    void Awake()
    {
        vehicleCount = 0;
    }

	// Use this for initialization of MonoBehaviour instances.
	void Start ()
	{
        if( test ) {
            return;
        }

        initTraffic ();
	}

    private void initTraffic( ) {
        if( vehicles.Length < 1 ) {
            Log.i("vehicle prefabs not set. exiting");
            test = true;
            return;
        }

        // The pool size is fixed here; no cars are instantiated after this.
        vehiclesPool = new TrafficVehicleController[this.totalVehiclesCount];
        for (int i = 0; i < this.totalVehiclesCount; i++) {
            // The pool cycles through the prefabs, so with 20 slots and 3 prefabs entries 0, 3, 6
            // and so on are instances of the first prefab.
            int vehicleIndex = i % vehicles.Length;
            var currentInstance = Instantiate(vehicles[vehicleIndex]).transform;
            currentInstance.gameObject.SetActive( false );

            var trafficVehicleController = currentInstance.GetComponent<TrafficVehicleController>();
            trafficVehicleController.playerTransform = this.playerTransform;
            trafficVehicleController.trafficGenerator = this;
            // Pool members start PAUSED and inactive, so they neither move nor collide until
            // GenerateVehicle picks them.
            trafficVehicleController.state = TrafficVehicleController.State.PAUSED;
            currentInstance.GetComponent<CriminalController>().Reset();

            vehiclesPool[i] = trafficVehicleController;
        }
    }

    void LateUpdate()
    {
        if( test ) {
            return;
        }

        if (state == State.PAUSED)
        {
            return;
        }

        // One spawn attempt per frame, in a lane from 0 to 3, since the int Random.Range excludes
        // LANES.Length.
        GenerateVehicle( Random.Range(0, LANES.Length) );
    }

    private void GenerateVehicle(int laneIndex) {
        // At maxActiveVehicles active cars nothing more spawns.
        if( vehicleCount >= maxActiveVehicles ) {
            return;
        }

        // The int overload of Random.Range excludes its upper bound, so with 20 entries this picks
        // 0 to 19.
        var vehicleIndex = Random.Range(0, vehiclesPool.Length );

        TrafficVehicleController randomVehicle = vehiclesPool[vehicleIndex];
        // If the picked car is already live, only its next neighbour is tried; for a pick of 18 or
        // 19 in a pool of 20, or a busy neighbour, the frame spawns nothing.
        if ( randomVehicle.gameObject.activeSelf ) {
            if ( vehicleIndex < vehiclesPool.Length - 2 ) {
                randomVehicle = vehiclesPool[vehicleIndex+1];
            } else {
                return;
            }

            if ( randomVehicle.gameObject.activeSelf ) {
                return;
            }
        }

        randomVehicle.setLane( laneIndex, LANES[laneIndex] );

        // With the player at z 100 and the default 30 and 50, the car lands anywhere from z 130 to
        // 150.
        float generationZMin = this.playerTransform.position.z + minGenerationDistance;
        float generationZMax = this.playerTransform.position.z + maxGenerationDistance;
        float generationZ = Random.Range(generationZMin, generationZMax);

        Vector3 newPosition = randomVehicle.transform.position;
        newPosition.z = generationZ;

        // A sphere of radius 6 around the spot must touch no collider; the chosen car is still
        // inactive, so its own collider is not counted.
        if (IsPositionAvailable(newPosition)) {
            randomVehicle.gameObject.SetActive(true);
            randomVehicle.transform.position = newPosition;

            // Integer Random.Range, so the speed is a whole number from 10 to 17; SetSpeed also
            // stores it as the value restored after slow-downs.
            randomVehicle.SetSpeed(Random.Range(10, 18));
            // force update player transform since vehicles can be rendered in the map in mode play
            randomVehicle.playerTransform = this.playerTransform;

            if (IsTwoWay) {
                randomVehicle.TrafficVehiclesOvertakingEnabled = false;

                // On two-way roads lanes 0 and 1, the negative-x side, drive toward the player,
                // and overtaking between traffic cars is switched off.
                if (laneIndex < 2) {
                    randomVehicle.InitializeOppositeDirection();
                }
                else {
                    randomVehicle.InitializeNormalDirection();
                }
            }
            else {
                randomVehicle.InitializeNormalDirection();
            }
            
            // NORMAL starts movement and detection; the criminal state is reset before the roll so
            // a reused car does not keep an earlier flag.
            randomVehicle.state = TrafficVehicleController.State.NORMAL;
            randomVehicle.GetComponent<CriminalController>().Reset();

            // Random.Range(1,100) returns 1 to 99, and 29 of those are below 30, so about 29
            // percent of spawns become criminals.
            if (Random.Range(1,100) < 30) {
                randomVehicle.GetComponent<CriminalController>().isCriminal = true;
            }
                 
            randomVehicle.GetComponent<CriminalController>().Init();

            if (OnVehicleInitialized != null) {
                OnVehicleInitialized(randomVehicle);
            }

            vehicleCount++;
        }
        else {
            // A blocked spot leaves the car inactive in the pool for a later attempt, and
            // vehicleCount is unchanged.
            randomVehicle.gameObject.SetActive(false);
        }
    }

    private bool IsPositionAvailable( Vector3 position ) {
        return !Physics.CheckSphere(position, 6f);
    }

    /// <summary>
    /// Called by the vehicles themselves; each call frees one slot under maxActiveVehicles, and
    /// Reset clears the car's hit and lane-switch flags and its Overtakee for the next spawn.
    /// </summary>
    public void onVehicleRemoved(TrafficVehicleController vehicle) {
        vehicle.gameObject.SetActive( false );
        vehicle.Reset();
        vehicleCount--;
    }
}
