using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the player's speed in whole units on the attached Text.
/// </summary>
[RequireComponent(typeof(Text))]
public class SpeedometerController : MonoBehaviour
{
    public void SetSpeed(float speed)
    {
        GetComponent<Text>().text = string.Empty + (int)speed;
    }
}
