/*
 * Shows warnings to the player by writing them to the Unity log.
 */
using UnityEngine;

public class WarningMessageManager
{
    public static WarningMessageManager Instance { get; private set; } = new WarningMessageManager();

    public void ShowMessage(string message)
    {
        Debug.Log("Warning: " + message);
    }
}
