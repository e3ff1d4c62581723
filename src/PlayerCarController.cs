/*
 * Moves the player's car along the road. Update shifts it sideways by a smoothed steering value,
 * changes speed from throttle, brake or coasting, tilts it, drives the skid marks and engine
 * pitch, and advances it along local z. LateUpdate feeds the accelerometer into xAxis, and
 * UpdatePositionX then also nudges xAxis from the shared UserInput flags, so both input paths meet
 * in one value. FixedUpdate adds to currentDistance separately, and GameController turns that into
 * money. After OnCrashed the car stops updating, while the detached camera tracker keeps moving
 * forward at the last speed.
 */
using UnityEngine;

public class PlayerCarController : PlayerVehicleController
{
    public AudioClip engineSound;

    private Transform wheelFL;
    private Transform wheelFR;
    private Transform wheelRL;
    private Transform wheelRR;

    private TrailRenderer rightSkid;
    private TrailRenderer leftSkid;

    private Light headlights;

    public float roadXLimit;
    public float[] gearRatio;
    [HideInInspector]
    public float currentBonus;

    /// <summary>
    /// Lower bound for every speed clamp, so braking and fence slowdown never go below 7.
    /// </summary>
    private float minSpeed = 7f;
    private float brakeDeccelerationZ = -10f;
    private float fenceDeccelerationZ = -5f;
    private float deceleration = -2f;
    private Vector3 initPosition;

    public float steeringSpeedFactor = 0.4f;
    protected float xAxis;
    protected float minAccelerometerX;
    protected float maxAccelerometerX;
    protected float xSmoothSpeed;
    protected float xRotation;
    protected float yRotation;
    protected float zRotation;

    protected float zRotationFactor = 1.2f;
    public float accelerationZ = 2f;
    public float maxSpeed = 32f;
    Transform cameraTracker;

    private void Awake()
    {
        // Children are found by name, so the prefab must contain each named child or Awake throws.
        this.tag = TAG;
        rightSkid = transform.FindChild("skidmark_R").GetComponent<TrailRenderer>();
        leftSkid = transform.FindChild("skidmark_L").GetComponent<TrailRenderer>();
        wheelFL = transform.FindChild("WFL");
        wheelFR = transform.FindChild("WFR");
        wheelRL = transform.FindChild("WBL");
        wheelRR = transform.FindChild("WBR");

        // Must run before the clip is set, because it provides audioController.
        PrepareAudioController();
        audioController.engine.clip = engineSound;

        headlights = transform.FindChild("headlights").GetComponent<Light>();
        // Headlights start off; UpdateCarLights switches them each frame from
        // UserInput.headlights.
        headlights.gameObject.SetActive(false);

        initPosition = transform.position;
        minAccelerometerX = -0.3f;
        maxAccelerometerX = 0.3f;
        xSmoothSpeed = 5f;

        leftSkid.enabled = false;
        rightSkid.enabled = false;
    }

    public override void SetupCamera(CameraController cameraController)
    {
        cameraTracker = this.transform.FindChild("camera_track");
        cameraController.Setup(CameraController.Mode.FOLLOW, cameraTracker);
    }

    public void LateUpdate()
    {
        if (state == State.PAUSED)
        {
            return;
        }
        // Keyboard mode feeds 0 here, so xAxis eases back toward zero while the arrow keys push it
        // in UpdatePositionX.
        var input = steeringMode == SteeringMode.ACCELEROMETER ? Input.acceleration.x : 0.0f;
        input = input * steeringSpeedFactor;
        // Eases xAxis toward the clamped target. Input 0.5 times 0.4 gives 0.2, which lies inside
        // ±0.3; with xSmoothSpeed 5 and a 0.02 s frame, xAxis moves 10% of the way toward 0.2.
        xAxis = Mathf.Lerp(xAxis, Mathf.Clamp(input, minAccelerometerX, maxAccelerometerX), xSmoothSpeed * Time.deltaTime);
    }

    private void FixedUpdate()
    {
        // Inside FixedUpdate, Time.deltaTime is the fixed step. Distance grows at a tenth of
        // speed, so speed 20 adds 2 units per second.
        currentDistance += currentSpeed * Time.deltaTime * 0.1f;
    }

    public void Update()
    {
        // After a crash only the detached camera tracker keeps rolling forward, at the speed held
        // at the moment of the crash.
        if (state == State.DESTROYED)
        {
            cameraTracker.Translate(0, 0, currentSpeed * Time.deltaTime);
            return;
        }

        if (state == State.PAUSED)
        {
            return;
        }

        // UpdatePositionX sets speed and xAxis first, and the rotation, sound, wheel and z steps
        // read them later in the same frame.
        UpdatePositionX();
        UpdateRotation();
        UpdateEngineSound();
        UpdateWheels();
        UpdatePositionZ();
        UpdateCarLights();
        UpdateSpeedometer();
    }

    private void UpdatePositionZ()
    {
        transform.Translate(0, 0, currentSpeed * Time.deltaTime);
    }

    private void UpdatePositionX()
    {
        Vector3 tempPosition = transform.position;

        if (steeringMode == SteeringMode.KEYBOARD)
        {
            DetectKeyboardInput();
        }

        if (UserInput.right)
        {
            // Each held arrow key adds a fixed 0.01 per frame on top of the accelerometer easing.
            xAxis += 0.01f;
        }
        if (UserInput.left)
        {
            xAxis -= 0.01f;
        }
        tempPosition.x += xAxis;

        if (UserInput.throttle)
        {
            SpeedUp();
        }
        else if (UserInput.brake)
        {
            SlowDown();
        }
        else
        {
            SpeedNormalize();
        }

        // The limit is applied after adding xAxis, so the car stops exactly at ±roadXLimit, while
        // xAxis itself keeps its value.
        if (tempPosition.x <= -roadXLimit)
        {
            tempPosition.x = -roadXLimit;
        }
        else if (tempPosition.x >= roadXLimit)
        {
            tempPosition.x = roadXLimit;
        }
        transform.position = tempPosition;
    }

    void DetectKeyboardInput()
    {
        if (Input.GetKey(KeyCode.UpArrow))
        {
            // Up wins over Down; each key clears the other's flag.
            UserInput.throttle = true;
            UserInput.brake = false;
        }
        else if (Input.GetKey(KeyCode.DownArrow))
        {
            UserInput.brake = true;
            UserInput.throttle = false;
        }
        else
        {
            UserInput.throttle = false;
            UserInput.brake = false;
        }

        if (Input.GetKey(KeyCode.RightArrow))
        {
            UserInput.right = true;
        }
        else
        {
            UserInput.right = false;
        }

        if (Input.GetKey(KeyCode.LeftArrow))
        {
            UserInput.left = true;
        }
        else
        {
            UserInput.left = false;
        }
    }

    private void SpeedUp()
    {
        // Clamped at both ends: at 31.99 with acceleration 2 and a 0.02 s frame, 32.03 is cut to
        // 32.
        currentSpeed = Mathf.Clamp(currentSpeed + accelerationZ * Time.deltaTime, minSpeed, maxSpeed);
    }

    private void SlowDown()
    {
        currentSpeed = Mathf.Clamp(currentSpeed + brakeDeccelerationZ * Time.deltaTime, minSpeed, maxSpeed);
    }

    private void FenceSlowDown()
    {
        currentSpeed = Mathf.Clamp(currentSpeed + fenceDeccelerationZ * Time.deltaTime, minSpeed, maxSpeed);
    }

    private void SpeedNormalize()
    {
        // Coasting stops slowing once speed drops below 8 (minSpeed + 1), so with no input the car
        // settles just under 8.
        if (currentSpeed < (minSpeed + 1))
        {
            return;
        }

        currentSpeed = Mathf.Clamp(currentSpeed + deceleration * Time.deltaTime, minSpeed, maxSpeed);
    }

    private void UpdateCarLights()
    {
        if (headlights != null)
        {
            headlights.gameObject.SetActive(UserInput.headlights);
        }
    }

    private void UpdateRotation()
    {
        xRotation = 0;
        // Yaw and roll grow with both steering and speed: xAxis 0.1 at speed 20 gives yaw 0.1 ×
        // (50 + 16) = 6.6 and roll 0.1 × (50 + 24) = 7.4.
        yRotation = xAxis * (50 + currentSpeed * .8f);
        zRotation = xAxis * (50 + (currentSpeed * zRotationFactor));
        Quaternion rot;
        // The exact equality works because UpdatePositionX assigns exactly ±roadXLimit at an edge;
        // while the car is pinned there and still steering outward, it is held upright.
        if (transform.position.x == -roadXLimit && zRotation < 0)
        {
            rot = Quaternion.Euler(new Vector3(0, 0, 0));
        }
        else if (transform.position.x == roadXLimit && zRotation > 0)
        {
            rot = Quaternion.Euler(new Vector3(0, 0, 0));
        }
        else
        {
            rot = Quaternion.Euler(new Vector3(-xRotation, yRotation, zRotation));
        }
        transform.rotation = Quaternion.Slerp(transform.rotation, rot, 2);
    }

    private void UpdateWheels()
    {
        // Yaw above 6 degrees at speeds over 15 lights a trail; the skid sound plays only when the
        // trail switches on, not on every frame.
        if (yRotation > 6 && currentSpeed > 15)
        {
            if (!leftSkid.enabled)
            {
                audioController.skid.PlayOneShot(audioController.skid.clip);
            }
            leftSkid.enabled = true;
        }
        else if (yRotation < -6 && currentSpeed > 15)
        {
            if (!rightSkid.enabled)
            {
                audioController.skid.PlayOneShot(audioController.skid.clip);
            }
            rightSkid.enabled = true;
        }
        else if (UserInput.brake && currentSpeed > 20)
        {
            if (!leftSkid.enabled)
            {
                audioController.skid.PlayOneShot(audioController.skid.clip);
            }
            leftSkid.enabled = true;
            rightSkid.enabled = true;
        }
        else
        {
            leftSkid.enabled = false;
            rightSkid.enabled = false;
        }

        // Each wheel turns currentSpeed degrees per frame about its local x axis.
        wheelFL.Rotate(currentSpeed, 0f, 0f, Space.Self);
        wheelFR.Rotate(currentSpeed, 0f, 0f, Space.Self);
        wheelRL.Rotate(currentSpeed, 0f, 0f, Space.Self);
        wheelRR.Rotate(currentSpeed, 0f, 0f, Space.Self);
    }

    private void UpdateEngineSound()
    {
        // Finds the first gear boundary above the current speed. The last entry must exceed any
        // reachable speed, or i reaches gearRatio.Length and the indexing below throws.
        int i = 0;
        for (; i < gearRatio.Length; i++)
        {
            if (gearRatio[i] > currentSpeed)
            {
                break;
            }
        }

        float gearMinValue = 0f;
        float gearMaxValue = 0f;
        if (i == 0)
        {
            gearMinValue = 0f;
            gearMaxValue = gearRatio[i];
        }
        else
        {
            gearMinValue = gearRatio[i - 1];
            gearMaxValue = gearRatio[i];
        }
        float currentRange = (currentSpeed - gearMinValue);
        float gearRange = (gearMaxValue - gearMinValue);
        // Pitch runs from 1 at the gear's lower bound toward 2 at its upper bound. With gearRatio
        // {10, 20, 32} and speed 15, i is 1, the range covered is 5 of 10, and the pitch is 1.5.
        float enginePitch = (currentRange / gearRange) + 1;

        audioController.engine.pitch = enginePitch;
    }

    /// <summary>
    /// Restores only the spawn position; speed, state and rotation keep their values.
    /// </summary>
    public void Reset()
    {
        transform.position = initPosition;
    }

    public override void OnCrashed()
    {
        // Detaching the tracker lets the destroyed branch in Update move it on its own.
        cameraTracker.transform.parent = null;
        state = State.DESTROYED;
    }
}
