/// <summary>
/// A Facebook friend's id and display name, set once by the constructor.
/// </summary>
public class FbFriend
{
    public FbFriend(string id, string name)
    {
        this.Id = id;
        this.Name = name;
    }

    public string Id { get; private set; }

    public string Name { get; private set; }
}
