/// <summary>
/// Global holder of the shared balloon message manager.
/// </summary>
public class MapController
{
    public static MapController Instance { get; private set; } = new MapController();

    public BalloonMsgManager BalloonMsgManager { get; private set; } = new BalloonMsgManager();
}
