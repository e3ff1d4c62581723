using UnityEngine;

public static class Log
{
    public static void i(string message)
    {
        Debug.Log(message);
    }
}
