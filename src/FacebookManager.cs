/// <summary>
/// Gives global access to a single shared FbRequests instance.
/// </summary>
public static class FacebookManager
{
    public static FbRequests FbRequests { get; private set; } = new FbRequests();
}
