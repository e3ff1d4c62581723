/*
 * Drives the cockpit-view vehicle with the same speed, sideways movement, engine pitch and crash
 * flow as PlayerCarController, and adds a steering wheel turned from xAxis. The camera is fixed to
 * a camera_position child of camera_track instead of following the car. Accelerometer input is
 * read in LateUpdate only in accelerometer mode, so in other modes xAxis changes only through the
 * UserInput flags in UpdatePositionX. currentDistance is written by FixedUpdate and also, every
 * frame, as the z travelled since Awake.
 */
using UnityEngine;

public class PlayerInCarController : PlayerVehicleController
{
    public AudioClip engineSound;

    [HideInInspector]
    public Transform steeringWheel;

    private Light headlights;

    [HideInInspector]
    public float roadXLimit = 5.77f;
    public float[] gearRatio;
    [HideInInspector]
    public float currentBonus;

    private float minSpeed = 7f;
    private float brakeDeccelerationZ = -10f;
    private float fenceDeccelerationZ = -5f;
    private float deceleration = -2f;
    private Vector3 initPosition;
    private float startPositionZ;

    protected float xAxis;
    protected float maxAccelerometerX;
    protected float minAccelerometerX;
    protected float xSmoothSpeed;
    protected float maxSteeringWheelRotation = 55f;
    private float steeringWheelRotation;
    protected float xRotation;
    protected float yRotation;
    protected float zRotation;

    protected float zRotationFactor = 1.2f;
    public float accelerationZ = 2f;
    public float maxSpeed = 32f;
    Transform cameraTracker;

    private void Awake()
    {
        tag = TAG;

        PrepareAudioController();
        audioController.engine.clip = engineSound;

        steeringWheel = transform.FindChild("steering_wheel");
        headlights = transform.FindChild("headlights").GetComponent<Light>();
        headlights.gameObject.SetActive(false);

        initPosition = transform.position;
        // The starting z is kept so UpdatePositionX can measure distance as z travelled since
        // spawn.
        startPositionZ = transform.position.z;
        maxAccelerometerX = 0.3f;
        // The steering range is symmetric around zero.
        minAccelerometerX = -maxAccelerometerX;
        xSmoothSpeed = 5f;
    }

    public override void SetupCamera(CameraController cameraController)
    {
        cameraTracker = this.transform.FindChild("camera_track");
        Transform cameraPosition = cameraTracker.FindChild("camera_position");
        // Fixed camera mode uses the camera_position child, so camera_track must contain it.
        cameraController.Setup(CameraController.Mode.FIXED, cameraPosition);
    }

    public void LateUpdate()
    {
        if (state == State.PAUSED)
        {
            return;
        }

        // Outside accelerometer mode nothing here eases xAxis back toward zero.
        if (steeringMode != SteeringMode.ACCELEROMETER)
        {
            return;
        }

        var input = Input.acceleration.x;
        input = input * 0.4f;
        xAxis = Mathf.Lerp(xAxis, Mathf.Clamp(input, minAccelerometerX, maxAccelerometerX), xSmoothSpeed * Time.deltaTime);
    }

    private void FixedUpdate()
    {
        currentDistance += currentSpeed * Time.deltaTime * 0.1f;
    }

    public void Update()
    {
        if (state == State.DESTROYED)
        {
            cameraTracker.Translate(0, 0, currentSpeed * Time.deltaTime);
            return;
        }

        if (state == State.PAUSED)
        {
            return;
        }

        // UpdatePositionX sets speed and xAxis first, for the sound, steering wheel and z steps
        // that follow.
        UpdatePositionX();
        UpdateEngineSound();
        UpdateSteeringWheel();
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
            // Each held key adds 0.01 per frame; outside accelerometer mode nothing pulls xAxis
            // back, so releasing the key keeps the sideways drift it has built up.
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

        if (tempPosition.x <= -roadXLimit)
        {
            tempPosition.x = -roadXLimit;
        }
        else if (tempPosition.x >= roadXLimit)
        {
            tempPosition.x = roadXLimit;
        }
        transform.position = tempPosition;

        // Replaces the FixedUpdate total with the z distance since spawn. Because UpdatePositionZ
        // moves the car after this call in Update, the value trails the car by one frame.
        currentDistance = tempPosition.z - startPositionZ;
    }

    void DetectKeyboardInput()
    {
        if (Input.GetKey(KeyCode.UpArrow))
        {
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
        // As in the other car, coasting stops below minSpeed + 1, so the car settles just under 8.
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
        yRotation = xAxis * (50 + currentSpeed * .8f);
        zRotation = xAxis * (50 + (currentSpeed * zRotationFactor));
        Quaternion rot;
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

    void UpdateSteeringWheel()
    {
        // Maps xAxis over ±maxAccelerometerX onto ±55 degrees: xAxis 0.15 gives 0.15 / 0.3 × 55 =
        // 27.5. The keyboard can push xAxis past 0.3 and turn the wheel further.
        steeringWheelRotation = xAxis / maxAccelerometerX * maxSteeringWheelRotation;
        steeringWheel.rotation = Quaternion.Euler(0, 0, -steeringWheelRotation);
    }

    private void UpdateEngineSound()
    {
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
        // Same pitch mapping as in PlayerCarController: 1 at a gear's lower bound, rising toward 2
        // at its upper bound.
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
        // The tracker is levelled and detached before the state change, so the destroyed branch in
        // Update moves it straight ahead on its own.
        cameraTracker.rotation = Quaternion.Euler(0, 0, 0);
        cameraTracker.transform.parent = null;
        audioController.engine.Stop();
        state = State.DESTROYED;
    }
}
