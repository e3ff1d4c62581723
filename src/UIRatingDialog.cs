using UnityEngine;

/// <summary>
/// Asks for a rating; rating once clears the flag so the main menu stops asking.
/// </summary>
public class UIRatingDialog : MonoBehaviour
{
    private const string STORE_URL = "market://details?id=YOUR_PACKAGE_NAME";

    public void OnRateClicked()
    {
        PrefsHelper.SetBool("prefs_rating_required", false);
        NativeHandler.ToURL(STORE_URL);
        gameObject.SetActive(false);
    }

    public void OnCloseClicked()
    {
        gameObject.SetActive(false);
    }
}
