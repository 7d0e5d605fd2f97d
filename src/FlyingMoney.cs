/*
 * Option and start-position types handed to the reward flight; a position keeps only its Vector3.
 */
using UnityEngine;

public class FlyingMoney
{
    public enum Options
    {
        None
    }

    public class AnimPosition
    {
        public AnimPosition(Vector3 position, Transform follow)
        {
            this.Position = position;
        }

        public Vector3 Position { get; private set; }
    }
}
