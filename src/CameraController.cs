/*
 * Places a camera either rigidly attached to a target or trailing it along z. Setup picks the
 * mode: FIXED reparents the camera at the target's origin, while FOLLOW stores the target for
 * LateUpdate to chase.
 */
using UnityEngine;

public class CameraController : MonoBehaviour {

    public enum Mode { FOLLOW, FIXED }
    public enum State { PAUSED, RESUMED}

    public Mode mode = Mode.FIXED;
    /// <summary>
    /// Defaults to PAUSED, the first enum member, so a FOLLOW camera stays still until something
    /// sets RESUMED.
    /// </summary>
    public State state;
    public float offsetZ = 3.5f;
    Transform target;

    public void Setup(Mode mode, Transform target) {
        this.mode = mode;
        switch (mode) {
            case Mode.FOLLOW:
                this.target = target;
                break;
            case Mode.FIXED:
                transform.parent = target;
                transform.localPosition = Vector3.zero;
                break;
        }
    }

    void LateUpdate() {
        if (state == State.PAUSED)
            return;
        if (mode == Mode.FIXED)
            return;
        MoveCamera();
    }

    void MoveCamera() {
        if (target) {
            var targetPosition = transform.position;
            // Only z tracks the target, offsetZ behind it; x and y stay where the camera already
            // is.
            targetPosition.z = target.position.z - offsetZ;
            var velocity = new Vector3();
            GetComponent<Camera>().transform.position = Vector3.SmoothDamp(GetComponent<Camera>().transform.position, targetPosition , ref velocity, 0.0002f, float.MaxValue, Time.deltaTime);
        }
    }
}
