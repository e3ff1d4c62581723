using UnityEngine;

/// <summary>
/// Bridge to the phone's native layer. The native side is absent here, so in test mode each game
/// hook answers at once by sending its callback to the receiver object.
/// </summary>
public static class NativeHandler
{
    private const string YOUTUBE_URL = "https://www.youtube.com/channel/YOUR_CHANNEL_ID";
    private const string MORE_APPS_URL = "https://play.google.com/store/apps/developer?id=YOUR_DEVELOPER_ID";

    private static GameObject receiver;

    public static void EnableTestMode(GameObject gameObject)
    {
        receiver = gameObject;
    }

    public static void OnGameEnter()
    {
        receiver.SendMessage("OnGameEnterCallback");
    }

    public static void OnGameBreak()
    {
        receiver.SendMessage("OnGameBreakCallback");
    }

    public static void OnGameExit()
    {
        receiver.SendMessage("OnGameExitCallback");
    }

    public static void ToURL(string url)
    {
        Application.OpenURL(url);
    }

    public static void ToYoutube()
    {
        ToURL(YOUTUBE_URL);
    }

    public static void ToMoreApps()
    {
        ToURL(MORE_APPS_URL);
    }
}
