/// <summary>
/// Names the four sides a balloon can be placed against.
/// </summary>
public static class Corners
{
    public enum CornerType
    {
        Left,
        Right,
        Top,
        Bottom
    }
}
