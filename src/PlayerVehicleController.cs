using UnityEngine;

/// <summary>
/// Base of the player cars: run state, steering mode, speed and distance, and the speedometer and
/// audio both cars drive.
/// </summary>
public abstract class PlayerVehicleController : MonoBehaviour
{
    public static string TAG = "Player";

    public enum SteeringMode { ACCELEROMETER, KEYBOARD }
    public enum State { PAUSED, RESUMED, DESTROYED }

    public State state;
    public SteeringMode steeringMode;
    public float currentSpeed;
    public float currentDistance;
    [HideInInspector]
    public SpeedometerController speedometer;

    protected AudioController audioController;

    protected void PrepareAudioController()
    {
        audioController = FindObjectOfType<AudioController>();
    }

    protected void UpdateSpeedometer()
    {
        speedometer.SetSpeed(currentSpeed);
    }

    public abstract void SetupCamera(CameraController cameraController);

    public abstract void OnCrashed();
}
