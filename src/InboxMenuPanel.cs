/*
 * Base inbox panel carrying a panel type, of which Stamina is the only one.
 */
using UnityEngine;

public class InboxMenuPanel : MonoBehaviour
{
    public Type PanelType { get; protected set; }

    public enum Type
    {
        Stamina
    }
}
