using UnityEngine;

/// <summary>
/// Sits on a traffic car's tagged collider; marks the car once it has been closely overtaken.
/// </summary>
public class Overtakee : MonoBehaviour
{
    public bool IsOvertaken;

    public void Reset()
    {
        IsOvertaken = false;
    }
}
