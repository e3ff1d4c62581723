/// <summary>
/// The player's controls this frame, set by the keyboard or the on-screen buttons.
/// </summary>
public static class UserInput
{
    public static bool throttle;
    public static bool brake;
    public static bool left;
    public static bool right;
    public static bool headlights;
}
