using UnityEngine;

/// <summary>
/// Endless road: while resumed, a tile the tracker has left a whole tile length behind moves
/// ahead of the others.
/// </summary>
public class TerrainController : MonoBehaviour
{
    public enum State { PAUSED, RESUMED }

    public State state;
    [HideInInspector]
    public Transform trackerTransform;
    public Transform[] tiles;
    public float tileLength = 100f;

    void Update()
    {
        if (state == State.PAUSED)
        {
            return;
        }

        foreach (Transform tile in tiles)
        {
            if (trackerTransform.position.z - tile.position.z > tileLength)
            {
                Vector3 position = tile.position;
                position.z += tileLength * tiles.Length;
                tile.position = position;
            }
        }
    }
}
