/// <summary>
/// Holds the random seed choice passed when a reward is given.
/// </summary>
public class DropManager
{
    public enum RandomSeed
    {
        Common
    }
}
