using UnityEngine;

public class BalloonMsgManager
{
    /// <summary>
    /// Puts a balloon with the text under the target. Placement and timing are the renderer's.
    /// </summary>
    public BalloonMessage SpawnBalloon(string text, Transform target, Corners.CornerType corner, bool withArrow, float offset, bool autoClose, bool blockInput)
    {
        GameObject balloon = new GameObject("Balloon");
        balloon.transform.SetParent(target, false);
        balloon.AddComponent<TextV2>().text = text;
        return balloon.AddComponent<BalloonMessage>();
    }
}
