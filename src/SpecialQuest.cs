/// <summary>
/// A quest of the map. It is new until its button is tapped.
/// </summary>
public class SpecialQuest
{
    public bool IsNew { get; private set; } = true;

    public void RemoveNewState()
    {
        this.IsNew = false;
    }
}
