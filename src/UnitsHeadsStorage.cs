/*
 * Loads a head sprite from Resources under heads/, named after the enum value, e.g. heads/fuel.
 */
using UnityEngine;

public class UnitsHeadsStorage : MonoBehaviour
{
    public Sprite GetSprite(Head head)
    {
        return Resources.Load<Sprite>("heads/" + head);
    }

    public enum Head
    {
        radio,
        bill,
        seller,
        deadahead,
        fuel,
        spin,
        coin
    }
}
