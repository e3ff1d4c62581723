using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Vehicle select: the chosen index is kept for GameController, which spawns that prefab.
/// </summary>
public class VehicleSelectMenuController : MonoBehaviour
{
    public static int SELECTED_VEHICLE_INDEX = 0;

    public void OnVehicleSelected(int index)
    {
        SELECTED_VEHICLE_INDEX = index;
        SceneManager.LoadScene((int)Levels.GAME);
    }
}
