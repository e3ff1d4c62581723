/*
 * Turns side-ray hits into game outcomes. Hitting a tagged traffic vehicle marked criminal plays
 * the enemy crash sound, shows the explosion and reports a destroyed enemy. Any other tagged
 * vehicle crashes the player and ends the game. Only the first such hit counts until Reset clears
 * the flag.
 */
using UnityEngine;

[RequireComponent(typeof(CollisionDetector))]
public class CrashController: MonoBehaviour {

    GameController gameController;
    PlayerVehicleController playerController;

    public ParticleSystem explosion;

    public AudioController audioController;

    public bool isColisionDetected;

    void Awake() {
        gameController = FindObjectOfType<GameController>();
        playerController = GetComponent<PlayerVehicleController>();
        audioController = FindObjectOfType<AudioController>();
        // Needs a scene object named "explosion" that has a ParticleSystem; its emission starts
        // switched off.
        explosion = GameObject.Find("explosion").GetComponent<ParticleSystem>();
        ExplosionCtrl(false);
    }

    void Start() {
        isColisionDetected = false;
        // CollisionDetector skips its checks while no handler is attached, so collisions are only
        // reported after this subscription.
        GetComponent<CollisionDetector>().onCollisionEnterEvent += OnCollisionDetected;
    }

    void Update() {
        if (Input.GetKey(KeyCode.Space))
        {
            ExplosionCtrl(true);
        }
        // Emission switches off once the vehicle passes the explosion point along z.
        if (transform.position.z > explosion.transform.position.z)
        {
            ExplosionCtrl(false);
        }
    }

    public void Reset() {
        isColisionDetected = false;
    }

    void OnCollisionDetected(Collider collider) {
        if (isColisionDetected)
            return;
        if (collider.tag == TrafficVehicleController.TAG) {
            isColisionDetected = true;
            // The tagged collider sits on a child of the vehicle object, so the controller is
            // looked up on its parent.
            TrafficVehicleController vehicle = collider.transform.parent.GetComponent<TrafficVehicleController>();
            CriminalController criminalController = vehicle.GetComponent<CriminalController>();
            if (criminalController.isCriminal) {
                audioController.crashEnemy.PlayOneShot(audioController.crashEnemy.clip);
                ExplosionCtrl(true);
                criminalController.OnCrashed();
                gameController.OnEnemyDestroyed();
            } else {
                playerController.OnCrashed();
                
                audioController.crash.PlayOneShot(audioController.crash.clip);
                gameController.OnGameOver();
            }
        }
    }

    void ExplosionCtrl(bool status)
    {
        if (status)
        {
            Vector3 pos = transform.position;
            // Places the explosion 6 units ahead and 1 unit up; a vehicle at z=10, y=0 puts it at
            // z=16, y=1.
            pos.z = pos.z + 6f;
            pos.y = pos.y + 1f;
            explosion.transform.position = pos;
        }
        var psEmission =  explosion.emission;
        psEmission.enabled = status;
    }

}
