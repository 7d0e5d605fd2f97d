/*
 * A map balloon that closes by destroying its own game object.
 */
using UnityEngine;

public class BalloonMessage : MonoBehaviour
{
    public void Close()
    {
        UnityEngine.Object.Destroy(base.gameObject);
    }
}
