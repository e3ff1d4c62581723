/// <summary>
/// Scene build indexes.
/// </summary>
public enum Levels
{
    MAIN_MENU,
    VEHICLE_SELECT,
    GAME
}
