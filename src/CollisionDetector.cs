/*
 * Detects contacts around a box collider by casting one ray along each of its four sides every
 * frame and raising an event with whatever collider a ray hits. Start measures the collider's
 * world bounds and places four child marker objects just outside its corners. Update then casts
 * from those markers, going from front to right, back and left. Nothing is checked until
 * boxCollider is assigned and some handler subscribes to the event.
 */
using UnityEngine;

public class CollisionDetector : MonoBehaviour {

    public BoxCollider boxCollider;

    public delegate void OnCollisionEnter(Collider collider);
    public event OnCollisionEnter onCollisionEnterEvent;

    float rayLengthZ;
    float rayLengthX;
    /// <summary>
    /// Keeps the corner markers 0.015 units outside the box on both x and z, so the side rays run
    /// just clear of its faces.
    /// </summary>
    float edgeObjectMargin = 0.015f;
    Transform frontLeft;
    Transform frontRight;
    Transform backLeft;
    Transform backRight;
    Ray ray;
    RaycastHit HitInfo;

    void Start() {
        if (boxCollider == null) {
            Log.i("collider not set.");
            return;
        }

        // Ray lengths equal the box's world width and depth. They are measured once here, so later
        // changes to the collider's size do not alter them.
        rayLengthZ = boxCollider.bounds.size.z;
        rayLengthX = boxCollider.bounds.size.x;

        // Example: center (0,0,0) and extents (1,0.5,2) give a front-left marker at (-1.015, 0,
        // 2.015).
        Vector3 frontLeftPos = new Vector3(
            boxCollider.bounds.center.x - boxCollider.bounds.extents.x - edgeObjectMargin,
            boxCollider.bounds.center.y,
            boxCollider.bounds.center.z + boxCollider.bounds.extents.z + edgeObjectMargin);
        Vector3 frontRightPos = new Vector3(
            boxCollider.bounds.center.x + boxCollider.bounds.extents.x + edgeObjectMargin,
            boxCollider.bounds.center.y,
            boxCollider.bounds.center.z + boxCollider.bounds.extents.z + edgeObjectMargin);
        Vector3 backLeftPos = new Vector3(
            boxCollider.bounds.center.x - boxCollider.bounds.extents.x - edgeObjectMargin,
            boxCollider.bounds.center.y,
            boxCollider.bounds.center.z - boxCollider.bounds.extents.z - edgeObjectMargin);
        Vector3 backRightPos = new Vector3(
            boxCollider.bounds.center.x + boxCollider.bounds.extents.x + edgeObjectMargin,
            boxCollider.bounds.center.y,
            boxCollider.bounds.center.z - boxCollider.bounds.extents.z - edgeObjectMargin);

        frontLeft = CreateEdgeObject("front_left", frontLeftPos);
        frontRight = CreateEdgeObject("front_right", frontRightPos);
        backLeft = CreateEdgeObject("back_left", backLeftPos);
        backRight = CreateEdgeObject("back_right", backRightPos);
    }

    Transform CreateEdgeObject(string name, Vector3 position) {
        var go = new GameObject(name);
        go.transform.position = position;
        // Parenting after setting the world position keeps each marker at that spot relative to
        // the object as it moves.
        go.transform.parent = transform;
        return go.transform;
    }

    void Update() {
        if (boxCollider == null)
            return;
        // A null event means no subscriber, and invoking it would throw, so the whole check is
        // skipped.
        if (onCollisionEnterEvent == null) {
            Log.i("onCollisionEnterEvent not set. skipping collision check");
            return;
        }
        CheckCollisionFront();
        CheckCollisionRight();
        CheckCollisionBack();
        CheckCollisionLeft();
    }

    void CheckCollisionFront() {
        // Each check starts at one corner and casts along world axes toward the next corner; this
        // one runs from front-left toward +x.
        ray = new Ray(frontLeft.position, Vector3.right);
        Debug.DrawRay(frontLeft.position, Vector3.right * rayLengthX, Color.yellow);
        // Every side raises the event independently, so one obstacle touching several sides is
        // reported several times in a frame.
        if (Physics.Raycast(ray, out HitInfo, rayLengthX))
            onCollisionEnterEvent(HitInfo.collider);
    }

    void CheckCollisionRight() {
        ray = new Ray(frontRight.position, Vector3.back);
        Debug.DrawRay(frontRight.position, Vector3.back * rayLengthZ, Color.red);
        if (Physics.Raycast(ray, out HitInfo, rayLengthZ))
            onCollisionEnterEvent(HitInfo.collider);
    }

    void CheckCollisionBack() {
        ray = new Ray(backRight.position, Vector3.left);
        Debug.DrawRay(backRight.position, Vector3.left * rayLengthX, Color.red);
        if (Physics.Raycast(ray, out HitInfo, rayLengthX))
            onCollisionEnterEvent(HitInfo.collider);
    }

    void CheckCollisionLeft() {
        ray = new Ray(backLeft.position, Vector3.forward);
        Debug.DrawRay(backLeft.position, Vector3.forward * rayLengthZ, Color.red);
        if (Physics.Raycast(ray, out HitInfo, rayLengthZ))
            onCollisionEnterEvent(HitInfo.collider);
    }
}
