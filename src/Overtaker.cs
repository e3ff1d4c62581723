/*
 * Counts close overtakes for the player's vehicle: Start places two child markers on the left and
 * right edges of the box collider, and each frame Update casts a short sideways ray from each
 * marker. A traffic vehicle hit by a ray counts only when the player is at least at
 * overtakeSpeedMin and it is not yet flagged; it is then marked through its Overtakee and
 * onOvertakeDone fires for listeners. Awake needs a PlayerVehicleController and Start a
 * BoxCollider on the same object, and Update relies on the markers Start creates.
 */
using UnityEngine;
using UnityEngine.UI;

public class Overtaker : MonoBehaviour
{
    public float overtakeDistance = 0.4f;
    public float overtakeSpeedMin = 20f;

    public delegate void OnCloseOvertakeDone();

    public event OnCloseOvertakeDone onOvertakeDone;

    public AudioClip overtakeSound;

    private Transform left;
    private Transform right;
    private BoxCollider boxCollider;
    private PlayerVehicleController playerVehicleController;

    private void Awake()
    {
        playerVehicleController = transform.GetComponent<PlayerVehicleController>();
    }

    void Start()
    {

        boxCollider = transform.GetComponent<BoxCollider>();
        // The bounds are in world space, so with a center x of 0 and an extent of 1 the markers
        // sit at x -1 and 1, then move with the car as children.
        Vector3 leftCenter = new Vector3(boxCollider.bounds.center.x - boxCollider.bounds.extents.x, boxCollider.bounds.center.y, boxCollider.bounds.center.z);
        Vector3 rightCenter = new Vector3(boxCollider.bounds.center.x + boxCollider.bounds.extents.x, boxCollider.bounds.center.y, boxCollider.bounds.center.z);

        var go = new GameObject("left");
        go.transform.position = leftCenter;
        this.left = go.transform;
        left.parent = transform;

        var go2 = new GameObject("right");
        go2.transform.position = rightCenter;
        this.right = go2.transform;
        right.parent = transform;
    }

    // Update is called once per frame
    void Update()
    {
        Debug.DrawRay(left.position, Vector3.left * overtakeDistance, Color.red);
        Debug.DrawRay(right.position, Vector3.right * overtakeDistance, Color.red);

        RaycastHit hit;
        // The rays point along world left and right and reach overtakeDistance, 0.4 by default,
        // out from the collider's side faces.
        if (Physics.Raycast(left.position, Vector3.left, out hit, overtakeDistance))
        {
            if(ShouldOvertake( hit ) )
            {
                OnOvertakeDone(hit);
            }
        }

        if (Physics.Raycast(right.position, Vector3.right, out hit, overtakeDistance))
        {
            if (ShouldOvertake(hit))
            {
                OnOvertakeDone(hit);
            }
        }
    }

    private void OnOvertakeDone( RaycastHit hit ) {
        // The flag stays set until the traffic vehicle's Reset clears its Overtakee, so one car
        // gives at most one event per spawn even if both rays or many frames hit it.
        hit.collider.transform.GetComponent<Overtakee>().IsOvertaken = true;

        if (onOvertakeDone != null)
        {
            onOvertakeDone();
        }
    }

    private bool ShouldOvertake(RaycastHit hit)
    {
        if( hit.collider.tag != TrafficVehicleController.TAG ) {
            return false;
        }

        // Reads Overtakee from every collider that carries the traffic tag.
        if( hit.collider.transform.GetComponent<Overtakee>().IsOvertaken ) {
            return false;
        }

        if( playerVehicleController.currentSpeed < overtakeSpeedMin ) {
            return false;
        }

        return true;
    }
}
