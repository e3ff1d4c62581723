/*
 * Drives one pooled traffic car. Update moves it forward at currentSpeed and, while switching,
 * sideways toward the target lane's x, then hands it back to TrafficGenerator once it is too far
 * behind or ahead of the player. FixedUpdate casts a forward ray; the first obstacle in NORMAL
 * state makes the car try one lane change, left before right, each checked with four rays, and
 * otherwise slow to the blocker's speed. changeState sets speed and target lane on each
 * transition. Awake needs a child named collider with a BoxCollider, four wheel children and a
 * CollisionDetector.
 */
using UnityEngine;

public class TrafficVehicleController : MonoBehaviour {

    /// <summary>
    /// Tag that marks traffic colliders; this class and Overtaker compare hit colliders against it.
    /// </summary>
    public static string TAG = "traffic_vehicle";
    public static bool DEBUG = false;

    // Traffic Speed
    public float currentSpeed = 10f;
    /// <summary>
    /// Holds the speed given by SetSpeed, restored whenever the car returns to NORMAL after slowing
    /// down or switching.
    /// </summary>
    public float currentSpeedCpy = 10f;

    // Detection distances
    public float detectionDistanceZ = 4f;
    public float detectionDistanceX = 4f;

    // Traffic vehicle controller overrides this value given by traffic genetor
    [HideInInspector]
    public Transform playerTransform;

    // Traffic vehicle controller overrides this value given by traffic genetor
    [HideInInspector]
    public TrafficGenerator trafficGenerator;

    // This generator on/off overtakes between  traffic cars. It can be used for
    // two way roads only traffic prefab and so on.
    public bool TrafficVehiclesOvertakingEnabled = true;

    /**
     * States
     * 
     * PAUSED - paused. initial state
     * NORMAL - normal running state. can not see other vehicles in the front
     * SWITCHING_RIGHT - switching to right, other vehicle is detected
     * SWITCHING_LEFT - switching to left, other vehicle is detected
     */
    public enum State
    {
        PAUSED,
        NORMAL,
        SWITCHING_RIGHT,
        SWITCHING_LEFT
    };

    /// <summary>
    /// Only PAUSED stops both movement and detection; the generator sets NORMAL when it spawns the
    /// car.
    /// </summary>
    public State state;

    /// <summary>
    /// Index into TrafficGenerator.LANES, set by setLane and moved by one on each lane switch.
    /// </summary>
    private int currentLane;

    private float switchingTargetX;
    private bool IsInOppositeDirection = false;

    private Transform vehicleCenter;
    private BoxCollider boxCollider;

    private float totalDetectionDistanceZ;
    private float totalDetectionDistanceX;
    private float totalDetectionDistanceXZ;
    /// <summary>
    /// Set after the first forward hit in NORMAL state; while set, further hits only match speed.
    /// Cleared by entering NORMAL and by Reset.
    /// </summary>
    private bool hitDetected = false;
    /// <summary>
    /// Allows one lane change per spawn; only Reset clears it.
    /// </summary>
    private bool IsLaneAlreadySwitched = false;

    private Transform wheelFL;
    private Transform wheelFR;
    private Transform wheelRL;
    private Transform wheelRR;

    /// <summary>
    /// Speed forced during a lane change; with switchingSideXFactor 0.2 the sideways rate is 12 x
    /// 0.2 = 2.4 units per second, so crossing the 3.58 gap between the middle lanes takes about
    /// 1.5 seconds.
    /// </summary>
    private int switchingSideSpeed = 12;
    private float switchingSideXFactor = 0.20f;

	// Use this for initialization of MonoBehaviour instances.
	void Awake()
    {
        boxCollider = transform.FindChild("collider").GetComponent<BoxCollider>();
        transform.GetComponent<CollisionDetector>().onCollisionEnterEvent += OnCollisionDetected;

        var go = new GameObject("center");
        // The marker is a child placed at the collider's world center, so every ray starts from
        // the car's middle as it moves.
        go.transform.position = boxCollider.bounds.center;
        go.transform.parent = transform;
        this.vehicleCenter = go.transform;

        this.totalDetectionDistanceZ = boxCollider.bounds.extents.z + detectionDistanceZ;
        this.totalDetectionDistanceX = boxCollider.bounds.extents.x + detectionDistanceX;
        // For example, a half-length of 2 and half-width of 1 with the default 4s give 6 forward,
        // 5 sideways and a diagonal of sqrt(36 + 25), about 7.8, the length of the angled side
        // rays.
        this.totalDetectionDistanceXZ = Mathf.Sqrt(totalDetectionDistanceZ * totalDetectionDistanceZ + totalDetectionDistanceX * totalDetectionDistanceX);

        wheelFL = transform.FindChild("WFL");
        wheelFR = transform.FindChild("WFR");
        wheelRL = transform.FindChild("WBL");
        wheelRR = transform.FindChild("WBR");
    }

    public void SetSpeed(float speed)
    {
        currentSpeed = speed;
        currentSpeedCpy = speed;
    }
   
    void Start () {
        // Start runs once per instance; later spawns rely on onVehicleRemoved calling Reset.
        Reset();
    }

    /**
     * Prepare before run it again by pool manager
     */
    public void Reset()
    {
        this.tag = TAG;
        IsLaneAlreadySwitched = false;
        hitDetected = false;

        // The Overtakee sits on the collider child, the object the player's side rays hit, so this
        // clears its overtaken flag for the next spawn.
        Overtakee overtakee = boxCollider.GetComponent<Overtakee>();
        if (overtakee != null)
        {
            overtakee.Reset();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (state == State.PAUSED)
        {
            return;
        }

        UpdatePosition();
        UpdateWheels();
    }

    private void UpdatePosition()
    {
        float xAmount = 0f;

        if (state == State.SWITCHING_RIGHT)
        {
            // Once the target x is reached or passed, this frame's step is the remaining, possibly
            // negative, distance, which lands the car on the lane x before NORMAL restores its
            // speed.
            if (transform.position.x >= switchingTargetX)
            {
                xAmount = switchingTargetX - transform.position.x;
                changeState(State.NORMAL);
            }
            else
            {
                // Sideways speed scales with forward speed, which changeState has set to
                // switchingSideSpeed.
                xAmount = currentSpeed * switchingSideXFactor * Time.deltaTime;
            }
        }
        else if (state == State.SWITCHING_LEFT)
        {
            if (transform.position.x <= switchingTargetX)
            {
                xAmount = switchingTargetX - transform.position.x;
                changeState(State.NORMAL);
            }
            else
            {
                xAmount = -currentSpeed * switchingSideXFactor * Time.deltaTime;
            }
        }

        // Translate is in local space, so for a car turned 180 degrees forward means toward the
        // player, and the world X step toward the target lane is flipped.
        transform.Translate(IsInOppositeDirection ? -xAmount : xAmount, 0, currentSpeed * Time.deltaTime);

        if (playerTransform != null)
        {
            // With backRemovingDistance 10 and the player at z 100, a car at z 89 is removed; one
            // at z 161 is removed by the ahead check with the default 60.
            if (playerTransform.position.z - transform.position.z > trafficGenerator.backRemovingDistance)
            {
                trafficGenerator.onVehicleRemoved(this);
            }

            if (transform.position.z > playerTransform.position.z + trafficGenerator.aheadRemovingDistance)
            {
                trafficGenerator.onVehicleRemoved(this);
            }
        }
    }

    private void UpdateWheels()
    {
        // Each call turns the wheels by currentSpeed degrees around their local x axis.
        wheelFL.Rotate(currentSpeed, 0, 0, Space.Self);
        wheelFR.Rotate(currentSpeed, 0, 0, Space.Self);
        wheelRL.Rotate(currentSpeed, 0, 0, Space.Self);
        wheelRR.Rotate(currentSpeed, 0, 0, Space.Self);
    }

    private void FixedUpdate()
    {
        if (state == State.PAUSED)
        {
            return;
        }

        DetectOtherVehicles();
    }

    private void DetectOtherVehicles()
    {
        // Switching cars do not look ahead and keep their forced switching speed until they reach
        // the lane.
        if (state != State.NORMAL)
        {
            return;
        }

        // Opposite-direction cars face world -z, so the ray is flipped to look where they are
        // going.
        int zMultiplier = this.IsInOppositeDirection ? -1 : 1;

        Debug.DrawRay(this.vehicleCenter.position, new Vector3(0, 0, zMultiplier) * this.totalDetectionDistanceZ, Color.green);
        RaycastHit hit;

        if (Physics.Raycast(this.vehicleCenter.position, new Vector3(0, 0, zMultiplier), out hit, this.totalDetectionDistanceZ))
        {
            print("something is in front: " + hit.collider.name);

            if (hitDetected)
            {
                // it can be a player's vehicle or a traffic vehciles encountered this one
                // slow down only
                if (hit.collider.tag == TAG)
                {
                    // The controller is read from the parent of the hit transform, matching the
                    // layout where the box collider is a child of the car.
                    currentSpeed = hit.transform.parent.GetComponent<TrafficVehicleController>().currentSpeed;
                }

                print("hit already detected");

                return;
            }

            // this is just a special case for two way roads or something
            if (TrafficVehiclesOvertakingEnabled)
            {
                // A started switch returns before hitDetected is set; arriving in NORMAL clears it
                // anyway.
                if (!IsLaneAlreadySwitched)
                {
                    print("trying left");

                    if (CheckLeftSide())
                    {
                        print("going left");

                        // start switching to left
                        changeState(TrafficVehicleController.State.SWITCHING_LEFT);
                        IsLaneAlreadySwitched = true;

                        return;
                    }
                    else
                    {
                        print("left not safe");
                    }
                    print("trying right");

                    if (CheckRightSide())
                    {
                        print("going right");

                        // start switching to right
                        changeState(TrafficVehicleController.State.SWITCHING_RIGHT);
                        IsLaneAlreadySwitched = true;

                        return;
                    }
                    else
                    {
                        print("right not safe");
                    }
                }

                print("adjusting speed");

                if (hit.collider.tag == TAG)
                {
                    currentSpeed = hit.transform.parent.GetComponent<TrafficVehicleController>().currentSpeed;
                }
                else if (hit.collider.tag == PlayerVehicleController.TAG)
                {
                    // The player blocks the lane, so the car drops to a fixed 10 instead of
                    // copying a speed.
                    currentSpeed = 10;
                }
            }
            else
            {
                if (hit.collider.tag == TAG)
                {
                    currentSpeed = hit.transform.parent.GetComponent<TrafficVehicleController>().currentSpeed;
                }
            }

            // Marks this obstacle as handled, so later frames only match speed until the next
            // return to NORMAL or Reset.
            hitDetected = true;
        }
    }

    private bool CheckLeftSide()
    {
        // Lane 0 has the lowest x in LANES, so there is no lane further left.
        if (this.currentLane == 0)
        {
            print("lane is 0. not safe");
            return false;
        }

        int zMultiplier = this.IsInOppositeDirection ? -1 : 1;

        // Four rays from the center, two angled forward, one straight sideways and one angled
        // backward; a hit on any collider makes the side unsafe.
        if (Physics.Raycast(vehicleCenter.position, new Vector3(-totalDetectionDistanceX * 0.5f, 0, totalDetectionDistanceZ * zMultiplier).normalized, totalDetectionDistanceXZ))
        {
            return false;
        }
        if (Physics.Raycast(vehicleCenter.position, new Vector3(-totalDetectionDistanceX, 0, totalDetectionDistanceZ * zMultiplier).normalized, totalDetectionDistanceXZ))
        {
            return false;
        }
        if (Physics.Raycast(vehicleCenter.position, Vector3.left, totalDetectionDistanceX))
        {
            return false;
        }

        // The backward diagonal covers the area behind the car in the target lane.
        if (Physics.Raycast(vehicleCenter.position, new Vector3(-totalDetectionDistanceX, 0, -totalDetectionDistanceZ * zMultiplier).normalized, totalDetectionDistanceXZ))
        {
            return false;
        }

        return true;
    }

    private bool CheckRightSide()
    {
        // Lane 3 has the highest x of the four LANES, so there is no lane further right.
        if (this.currentLane == 3)
        {
            return false;
        }

        int zMultiplier = this.IsInOppositeDirection ? -1 : 1;

        if (Physics.Raycast(vehicleCenter.position, new Vector3(totalDetectionDistanceX * 0.5f, 0, totalDetectionDistanceZ * zMultiplier).normalized, totalDetectionDistanceXZ))
        {
            return false;
        }
        if (Physics.Raycast(vehicleCenter.position, new Vector3(totalDetectionDistanceX, 0, totalDetectionDistanceZ * zMultiplier).normalized, totalDetectionDistanceXZ))
        {
            return false;
        }
        if (Physics.Raycast(vehicleCenter.position, Vector3.right, totalDetectionDistanceX))
        {
            return false;
        }

        if (Physics.Raycast(vehicleCenter.position, new Vector3(totalDetectionDistanceX, 0, -totalDetectionDistanceZ * zMultiplier).normalized, totalDetectionDistanceXZ))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Fired by the CollisionDetector subscribed in Awake; touching another active traffic car
    /// returns this car to the pool.
    /// </summary>
    void OnCollisionDetected(Collider collider)
    {
        if (collider.gameObject.tag == TrafficVehicleController.TAG)
        {
            if (collider.gameObject.activeSelf)
            {
                this.trafficGenerator.onVehicleRemoved(this);
            }
        }
    }

    public void setLane(int lane, float xPosition)
    {
        // Moves only x and records the lane; state, speed and direction are set separately by the
        // caller.
        Vector3 newPosition = transform.position;
        newPosition.x = xPosition;
        transform.position = newPosition;

        currentLane = lane;
    }

    private void changeState(State state)
    {
        this.state = state;

        switch(this.state)
        {
            case State.PAUSED:
                break;
            case State.NORMAL:
                // Entering NORMAL re-enables first-hit handling and restores the spawn speed.
                hitDetected = false;

                currentSpeed = currentSpeedCpy;

                break;
            case State.SWITCHING_LEFT:
                currentSpeed = switchingSideSpeed;

                // switching to left lane
                currentLane = Mathf.Clamp(currentLane - 1, 0, TrafficGenerator.LANES.Length - 1);
                // For example, from lane 2 the car targets lane 1 at x -1.79; the clamp keeps the
                // index inside 0 to 3.
                switchingTargetX = TrafficGenerator.LANES[currentLane];

                break;
            case TrafficVehicleController.State.SWITCHING_RIGHT:
                currentSpeed = switchingSideSpeed;

                // switching to right lane
                currentLane = Mathf.Clamp(currentLane + 1, 0, TrafficGenerator.LANES.Length - 1);
                switchingTargetX = TrafficGenerator.LANES[currentLane];

                break;
        }
    }

    // For two way roads
    public void InitializeNormalDirection()
    {
        // Facing world +z, so the forward step in Translate increases z.
        this.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
        this.IsInOppositeDirection = false;
    }

    // For two way roads
    public void InitializeOppositeDirection()
    {
        // Rotating 180 degrees about y makes local forward world -z, so a car spawned ahead drives
        // toward the player, and detection rays and sideways steps are flipped through
        // IsInOppositeDirection.
        this.transform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
        this.IsInOppositeDirection = true;
    }

    /// <summary>
    /// Hides MonoBehaviour.print; messages reach Log.i only while the static DEBUG flag is true.
    /// </summary>
    private void print(string message)
    {
        if( TrafficVehicleController.DEBUG ) {
            Log.i(message);
        }
    }
}
