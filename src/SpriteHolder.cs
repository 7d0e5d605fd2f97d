/*
 * Loads a sprite by name from Resources on each call.
 */
using UnityEngine;

public class SpriteHolder : MonoBehaviour
{
    public Sprite GetSprite(string spriteName)
    {
        return Resources.Load<Sprite>(spriteName);
    }
}
